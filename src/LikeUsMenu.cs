using UnityEngine;

public class LikeUsMenu : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void YesButton()
	{
		// Opens the rate dialog and then removes this whole prompt by destroying its root.
		Instantiate(PrefabsContainer.instance.RateUsDialogue);
        Destroy(transform.root.gameObject);
	}

    public void NoButton()
	{
        Destroy(transform.root.gameObject);
	}
}
