/*
 * Start shows only the hair object whose index equals hairsIndex and hides the rest; an index
 * outside the array hides them all.
 */
using UnityEngine;

public class changeShirt : MonoBehaviour {

    public Texture[] Shirts;
    public GameObject[] Hairs;
    public Material VestMaterial;

	// Use this for initialization
	void Start () {

        for(var i = 0; i < Hairs.Length; i++)
        { 
            if(i == PrefabsContainer.instance.gameConstants.hairsIndex)
            {
                Hairs[i].SetActive(true);
            }
            else
            {
                Hairs[i].SetActive(false);
            }
        }

	}
}
