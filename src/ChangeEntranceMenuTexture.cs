/*
 * Shows one of three render textures on this object's RawImage. It starts with the car texture,
 * and public setters switch to the dance or bike texture.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeEntranceMenuTexture : MonoBehaviour {

    public RenderTexture danceTexture;
    public RenderTexture carTexture;
    public RenderTexture bikeTexture;
    public RawImage targetImage;

	// Use this for initialization
	void Start () {

        targetImage = GetComponent<RawImage>();
        SetCarTexture();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetDanceTexture()
    {
        targetImage.texture = danceTexture;
    }
    public void SetCarTexture()
    {
        targetImage.texture = carTexture;
    }
    public void SetBikeTexture()
    {
        targetImage.texture = bikeTexture;
    }
}
