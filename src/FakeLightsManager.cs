/*
 * Every secToChange seconds of level time, gives each material a texture chosen at random from the
 * pool.
 */
using UnityEngine;

public class FakeLightsManager : MonoBehaviour
{
    public Material[] lightsMaterials;
    public Texture[] lightsTextures;

    public float secToChange = 1f;
    private float nextChangeTime;

    void Start()
    {
        nextChangeTime = secToChange;
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.timeSinceLevelLoad > nextChangeTime)
        {
            // Advancing by a fixed step keeps the schedule tied to level time instead of to frame
            // timing.
            nextChangeTime += secToChange;
            for (var i = 0; i < lightsMaterials.Length; i++)
            {
                lightsMaterials[i].mainTexture = lightsTextures[Random.Range(0, lightsTextures.Length)];
            }
        }
    }
}
