using UnityEngine;

public class ResetPlayersMaterials : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The gym values are loaded once, when this object starts.
        PrefabsContainer.instance.gameConstants.LoadAllGymValues();
    }

	// Update is called once per frame
	void Update () {
		
	}
}
