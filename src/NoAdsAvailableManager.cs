/*
 * Shows a fixed no-ads message and closes itself after five seconds unless a button is pressed
 * first; both buttons destroy the dialog's root.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoAdsAvailableManager : MonoBehaviour
{
	public Text descriptionLabel;

	void Awake()
	{
		descriptionLabel.text = "No ads available right now \n Try Again later";
		Invoke("closeButtonClicked", 5f);

	}

	public void closeButtonClicked()
	{
        Destroy(transform.root.gameObject);
	}

	public void okButtonClicked()
	{
		Destroy(transform.root.gameObject);
	}
}
