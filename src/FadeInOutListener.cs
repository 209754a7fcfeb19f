/*
 * Keeps one persistent full-screen fade image and changes its alpha when fade events fire. Awake
 * makes the first instance the shared one that survives scene loads and destroys later copies.
 * OnEnable fades in and subscribes FadeIn, FadeOut and AnimateFadeOut_IN to EventManager, retrying
 * once after two seconds if the manager does not exist yet, and OnDisable unsubscribes them. Every
 * fade passes true for ignoreTimeScale, so fades run while the game is paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FadeInOutListener : MonoBehaviour
{
    Animator anim;
    public Image FadeImage;
    public static FadeInOutListener instance;


    Coroutine fadeCoroutine;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }
    private void OnEnable()
    {
        FadeIn();


        if (EventManager.instance) {
            AssignEvents();
        } else
        {
            Invoke("AssignEvents", 2f);
        }
    }

    void AssignEvents() {
        EventManager.StartListening(EventManager.instance.FadeIN_Event, new UnityAction(FadeIn));
        EventManager.StartListening(EventManager.instance.FadeOUT_Event, new UnityAction(FadeOut));
        EventManager.StartListening(EventManager.instance.FadeAnimate_Event, new UnityAction(AnimateFadeOut_IN));
    }

    private void OnDisable()
    {
        EventManager.StopListening(EventManager.instance.FadeIN_Event, new UnityAction(FadeIn));
        EventManager.StopListening(EventManager.instance.FadeOUT_Event, new UnityAction(FadeOut));
        EventManager.StopListening(EventManager.instance.FadeAnimate_Event, new UnityAction(AnimateFadeOut_IN));
    }

    public void FadeIn()
    {
        FadeImage.CrossFadeAlpha(0.0f, 1f, true);
        // Clearing raycastTarget once transparent lets clicks reach the UI beneath; FadeOut sets
        // it again so the opaque image blocks input.
        FadeImage.raycastTarget = false;
    }


    public void FadeOut()
    {
        FadeImage.CrossFadeAlpha(1f, 1f, true);
        FadeImage.raycastTarget = true;
    }

    public void AnimateFadeOut_IN()
    {
        if (fadeCoroutine != null)
        {
            StopCoroutine(fadeCoroutine);
            // Snapping alpha to 0 with zero duration makes an interrupted flash restart from
            // transparent instead of from wherever it stopped.
            FadeImage.CrossFadeAlpha(0f,0f, true);
        }

        fadeCoroutine = StartCoroutine(FadeAnimate());
    }

    IEnumerator FadeAnimate()
    {
        FadeImage.CrossFadeAlpha(1f, 0.2f, true);
        // The flash takes 0.2 s to reach opaque, holds for 0.3 s of real time, then takes 0.2 s to
        // clear, and it leaves raycastTarget as it was.
        yield return new WaitForSecondsRealtime(0.3f);
        FadeImage.CrossFadeAlpha(0.0f, 0.2f, true);
    }

}
