/*
 * Shows an in-match hint. Two seconds after the enemy AI reaches its death state, the markers and
 * an instruction appear. Once the player reaches afterDeath while the markers are visible, they
 * are hidden, a short praise is shown, and two seconds later the text is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarkerManager : MonoBehaviour {

	public GameObject markers;

	public Text messages;
	
	/// <summary>
	/// Latch that keeps message1 from being scheduled again on later frames.
	/// </summary>
	private bool enableMarker;
	// Use this for initialization
	void Start () {

		messages = HUDMenu.Share.messageText;
		markers.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		if (!enableMarker && AiScript.currentState == AiScript.EnemyState.death) {
			enableMarker = true;
			Invoke("message1",2f);
		}

		if (playerCombat.currentState == playerCombat.myPlayerState.afterDeath && markers.activeInHierarchy) {
			markers.SetActive (false);
			message2 ();
		}
	}

	void message1()
	{
		markers.SetActive (true);
		messages.text= "Pick ladder and put it here to get money briefcase.";
	}

	void message2()
	{
		messages.text= "Great.";
		Invoke("message3",2f);
	}

	void message3()
	{
		messages.text= string.Empty;
	}
}
