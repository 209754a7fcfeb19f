/*
 * Shows a modal alert configured through static fields that callers set before instantiating the
 * prefab; Awake copies them into the UI, and OK raises the static confirm event before destroying
 * the dialog's root object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertDialogManager : MonoBehaviour
{
	public delegate void OnClickEvent();
	public static event OnClickEvent AlertDialogConfirmButtonClicked;   

	public static string descriptionText = null;
    public static string coinText;
	public static bool enableCloseButton;

	public Text descriptionLabel;
	public Text coinLabel;
	public GameObject closeButton;
	public GameObject alertBoxBody;
	public GameObject coinWidget;
    public static bool shouldShowCoinWidget;

	void Awake()
	{
		if (!enableCloseButton)
		{
			Destroy(closeButton);
		}

		descriptionLabel.text = descriptionText;
        coinLabel.text = coinText;
        if (shouldShowCoinWidget)
        {
            coinWidget.SetActive(true);
        }
        else
        {
            coinWidget.SetActive(false);
        }
	}

	public void closeButtonClicked()
	{
		AudioManager.instance.PlaySound("ButtonClick");
		// Dropping every subscriber means the confirm handlers never run on close and do not carry
		// over to the next dialog.
		AlertDialogConfirmButtonClicked = null;
		Destroy(transform.root.gameObject);
	}

	public void okButtonClicked()
	{
		if (AlertDialogConfirmButtonClicked != null)
		{
			AlertDialogConfirmButtonClicked();
		}

		Destroy(transform.root.gameObject);
	}
}
