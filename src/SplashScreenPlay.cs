/*
 * Plays a splash video over a logo, then reveals the ads object and removes itself. Awake hides
 * the ads and shows the logo before Start begins the coroutine. The coroutine starts preparation,
 * waits once, shows the video texture and plays video and audio. Three seconds later, bye reveals
 * the ads and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

public class SplashScreenPlay : MonoBehaviour
{
    public GameObject logo;
    public RawImage rawImage;
    public VideoPlayer videoPlayer;
    public AudioSource audioSource;
    public GameObject ads;

    void Awake()
    {
        ads.SetActive(false);
        logo.SetActive(true);
    }

    void Start()
    {
        StartCoroutine(SplashPlayer());
    }

    IEnumerator SplashPlayer()
    {
        videoPlayer.Prepare();
        WaitForSeconds waitT = new WaitForSeconds(2);
        // The break ends the loop after one two-second wait, so playback starts whether or not
        // preparation has finished.
        while (!videoPlayer.isPrepared)
        {
            yield return waitT;
            break;
        }
        rawImage.texture = videoPlayer.texture;
        logo.SetActive(false);
        videoPlayer.Play();
        audioSource.Play();
        // bye is invoked by name, so renaming it would silently stop the hand-off to the ads.
        Invoke("bye", 3.0f);
    }

    public void bye()
    {
        ads.SetActive(true);
        Destroy(this.gameObject);
    }

    public void ReloadScene()
    {
        SceneManager.LoadScene(0);
    }
}
