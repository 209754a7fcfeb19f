/*
 * Keeps one persistent event hub that maps string names to UnityEvents. Components subscribe with
 * StartListening, unsubscribe with StopListening and broadcast with TriggerEvent, all through the
 * static instance. The first object to wake becomes the instance and survives scene loads, and any
 * later copy destroys its own GameObject. The public string fields hold event names callers can
 * pass.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EventManager : MonoBehaviour
{
   private Dictionary<string, UnityEvent> eventDictionary;
    public static EventManager instance = null;


    //For Fading and Transitioning

    [Header("Events Strings")]
    [Tooltip("When Attack button is pressed")]

public string FadeIN_Event = "FadeIN";

    public string FadeOUT_Event = "FadeOUT";
    public string FadeAnimate_Event = "FadeAnimate";
    public string OnTransfromEnd = "OnTransformEnd";

    public string playerWonEvent = "PlayerWon";
    public string playerLoseEvent = "PlayerLose";

    public string GamePauseEvent = "GamePaused";
    public string GameUnPaused = "GameUnPaused";

    //Coin Collected
    public string CoinCollectedEndEvent = "CoinCollected";

    public string Popup_OKButton = "OkButtonCalled";
    public string Popup_Cancel = "CancelCalled";

    public string OnRewardedAd_Completed = "Give Reward";

    public string OnRewardedAd_NoVideo = "No Video";
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            Init();
        }
        else
        {
            // Destroys the whole GameObject, not just this component, so any other components on a
            // duplicate go with it.
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Init()
    {
        if (eventDictionary == null)
        {
            eventDictionary = new Dictionary<string, UnityEvent>();
        }
    }

    /// <summary>
    /// Creates the UnityEvent for a name on its first subscription and adds to it afterwards. It
    /// needs instance to exist, since there is no null check here.
    /// </summary>
    public static void StartListening(string eventName, UnityAction listener)
    {
        UnityEvent thisEvent = null;
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.AddListener(listener);
        }
        else
        {
            thisEvent = new UnityEvent();
            thisEvent.AddListener(listener);
            instance.eventDictionary.Add(eventName, thisEvent);
        }
    }

    /// <summary>
    /// Unlike the other two methods, this returns quietly when there is no instance; unknown names
    /// are ignored.
    /// </summary>
    public static void StopListening(string eventName, UnityAction listener)
    {
        if (instance == null)
            return;
        UnityEvent thisEvent = null;
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }


    /// <summary>
    /// Does nothing for a name nobody has subscribed to.
    /// </summary>
    public static void TriggerEvent(string eventName)
    {
        UnityEvent thisEvent = null;
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.Invoke();
        }
    }
}
