/*
 * Rate-us prompt: rating opens the app's store page by package name, and both rating and later set
 * the rateus preference to 1 and save it before destroying the prompt.
 */
using UnityEngine;

public class RateUsMenuListener : MonoBehaviour
{
	public GameObject doneLabel;
	public GameObject[] buttons;
	private int buttonNumber;

	// Use this for initialization
	void Start()
	{

	}

	public void buttonClicked(GameObject buttonNo)
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + AdConstants.packageName);

	}

	public void RateNowButtonClicked()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + AdConstants.packageName);
		Debug.LogError(AdConstants.packageName);
		PlayerPrefs.SetInt("rateus", 1);
        PlayerPrefs.Save();
		destroyMe();
	}

    public void LaterButtonClicked()
	{
		// destroyMe records the rateus flag here too, just as rating does.
		doneLabel.SetActive(true);

		destroyMe();
	}

	public void destroyMe()
	{
		PlayerPrefs.SetInt("rateus", 1);
        PlayerPrefs.Save();
		Destroy(this.gameObject);
	}
}
