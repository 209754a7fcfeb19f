/*
 * Swaps in a substitute wrestler when this trigger touches a collider whose parent is tagged
 * SubstitutePlayer, provided ActionSwipeListener has a substitution pending or the tutorial
 * substitute step is active. The swap runs switchMechanism a tenth of a second later. The same
 * method also runs whenever EventManager raises OnTransfromEnd while this component is enabled. In
 * tutorial mode it only starts the tutorial manager's switchPlayers; otherwise it also spawns the
 * effect and clears both flags.
 */
using UnityEngine;
public class PlayerSubstituteManager : MonoBehaviour
	
{
	

	public bool isSubstitutionTriggered, triggeredWithSubstitute;

	public bool gameconstantInSubstitute_Test;

	public static PlayerSubstituteManager _instance;

	public GameObject triggeredWith;
	private void Awake()
	{
		// Clearing the field first lets the newest instance to wake replace any earlier one.
		_instance = null;
		if (_instance == null)
		{
			_instance = this;

		}
	}
	private void OnEnable()
	{
		
		if (_instance == null)
		{
			_instance = this;

		}
		// Subscribed here and removed in OnDisable, so a disabled manager ignores the event.
		EventManager.StartListening(EventManager.instance.OnTransfromEnd, switchMechanism);
	}
	private void OnDisable()
	{
		EventManager.StopListening(EventManager.instance.OnTransfromEnd, switchMechanism);
	}

	// Use this for initialization
	void Start()
    {
	}

    // Update is called once per frame
    void Update()
	{
		gameconstantInSubstitute_Test = PrefabsContainer.instance.gameConstants.inTutotialSubstitute;
	}

    private void OnTriggerEnter (Collider other)
	{
		if (other.transform.parent&& other.transform.parent.tag.Equals("SubstitutePlayer" ))
        {
			triggeredWith = other.gameObject;
			if ((ActionSwipeListener.instance.isSubstitutionTriggered) || (PrefabsContainer.instance.gameConstants.inTutotialSubstitute))

			{
				Invoke("switchMechanism", 0.1f);
				if(PrefabsContainer.instance.gameConstants.inTutotialSubstitute)
				{
					// The tutorial step is used only once, so later touches can trigger only
					// through the swipe flag.
					PrefabsContainer.instance.gameConstants.inTutotialSubstitute = false;

					triggeredWithSubstitute = true;
				}

			}
		}
    }
    private void OnTriggerExit (Collider other)
	{
		if (other.transform.parent && other.transform.parent.tag.Equals("SubstitutePlayer"))

		{
		}
	}
    private void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.transform.parent && other.gameObject.transform.parent.tag.Equals("SubstitutePlayer"))

		{
		}

	}

	void switchMechanism ()
	{
		if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL) {
			StartCoroutine(GameObject.FindGameObjectWithTag ("TutorialManager").GetComponent<ActionSwipeListener> ().switchPlayers ());
		} else {
			StartCoroutine (ActionSwipeListener.instance.switchPlayers ());
			playerEffects ();
			_instance.isSubstitutionTriggered = false;
			ActionSwipeListener.instance.isSubstitutionTriggered = false;
		}


	}

	void playerEffects ()
	{
		GameObject go = Instantiate (PrefabsContainer.instance.substituteEffect);
		// Places the effect half a unit off this object along x, y and z, in world space.
		go.transform.position = new Vector3 (transform.position.x + 0.5f, transform.position.y + 0.5f, transform.position.z + 0.5f);


	}

}
