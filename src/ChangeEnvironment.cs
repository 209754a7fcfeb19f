/*
 * At start, picks a random ring texture and applies that same index to the bounce material. It
 * picks the arena texture independently, and each change can be switched off by its flag.
 */
using UnityEngine;

public class ChangeEnvironment : MonoBehaviour {

    public Material ringMaterial;
    public Texture[] ringTextures;
    [Space(3)]
    public int rndmRing;
    [Header("Ring Bounce Textures To Change")]
    public Material ringBounceMaterial;
    public Texture[] ringBounceTextures;
    public Material arenaMaterial;
    public Texture[] arenaTextures;
    [Space(3)]
    public int rndmArena;
    private int minRndm;
    private int maxRndm;

    [Header("Ring Textures To Change")]
    public bool changeRing = true;

    [Space(5)]
    [Header("Ring Textures To Change")]
    public bool changeArena = true;
	
	// Use this for initialization
	void Start () {
        minRndm = 0;
        if (changeRing)
        {
            maxRndm = ringTextures.Length;
            // The integer maximum is exclusive, so 4 textures give an index from 0 to 3;
            // ringBounceTextures needs at least as many entries as ringTextures.
            rndmRing = UnityEngine.Random.Range(minRndm, maxRndm);
            ringMaterial.mainTexture = ringTextures[rndmRing];
            ringBounceMaterial.mainTexture = ringBounceTextures[rndmRing];
        }

        if (changeArena)
        {
            maxRndm = arenaTextures.Length;
            rndmArena = UnityEngine.Random.Range(minRndm, maxRndm);
            arenaMaterial.mainTexture = arenaTextures[rndmArena];
        }
    }
}
