/*
 * Shows short blood overlays for either player and a lasting low-power overlay for the own player.
 * The first instance becomes the static instance, and later copies destroy their GameObject. Each
 * display call waits 0.2 s, shows the overlay and fades it toward half alpha with iTween. The
 * iTween completion callback then resets the alpha and hides the overlay.
 */
using UnityEngine;

public class InGameEffectsMenuManager : MonoBehaviour
{
    public static InGameEffectsMenuManager instance
    {
        get { return mInstance; }
    }

    public void Awake()
    {
        if (mInstance == null){
            mInstance = this;
        }else{
            Debug.Log("DESTROY");
            Destroy(this.gameObject);
        }
    }

    public GameObject ownPlayerBlood;
    public GameObject opponentPlayerBlood;
    public GameObject ownPlayerLowPowerBlood;

    // Use this for initialization
    void Start()
    {

    }

    public void displayOwnPlayerBoold()
    {
        Invoke("showOwnPlayerBoold", 0.2f);
    }

    void showOwnPlayerBoold()
    {
        ownPlayerBlood.SetActive(true);
        iTween.FadeTo(ownPlayerBlood, iTween.Hash("alpha", 0.5f, "Time", 0.7f, "oncompletetarget", gameObject, "oncomplete", "hideOwnPlayerBoold"));
    }
    void hideOwnPlayerBoold()
    {
        // Setting alpha back to 0 before hiding makes the next show fade up from transparent
        // again.
        iTween.FadeTo(ownPlayerBlood, iTween.Hash("alpha", 0, "Time", 0f));
        ownPlayerBlood.SetActive(false);

    }

    public void displayOpponentPlayerBoold()
    {
        Invoke("showOpponentPlayerBoold", 0.2f);

    }

    void showOpponentPlayerBoold()
    {
        opponentPlayerBlood.SetActive(true);
        iTween.FadeTo(opponentPlayerBlood, iTween.Hash("alpha", 0.5f, "Time", 0.7f, "oncompletetarget", gameObject, "oncomplete", "hideOpponentPlayerBoold"));
    }
    void hideOpponentPlayerBoold()
    {
        iTween.FadeTo(opponentPlayerBlood, iTween.Hash("alpha", 0, "Time", 0f));
        opponentPlayerBlood.SetActive(false);

    }

    /// <summary>
    /// The low-power overlay has no fade or timer, and stays until hideOwnLowPowerSprite is called.
    /// </summary>
    public void displayOwnLowPowerSprite()
    {
        ownPlayerLowPowerBlood.SetActive(true);

    }

    public void hideOwnLowPowerSprite()
    {
        ownPlayerLowPowerBlood.SetActive(false);
    }

    static InGameEffectsMenuManager mInstance = null;

}
