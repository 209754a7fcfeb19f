/*
 * When OnClick is called, opens the Play Store page for the package id held in androidURL.
 */
using UnityEngine;

public class OpenUrlOnButtonClick : MonoBehaviour {
	public string appleId;
	public string androidURL;
	
	void OnClick()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + androidURL);
	}
}
