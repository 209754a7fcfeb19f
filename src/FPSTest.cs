using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the average frame rate over half-second windows; the frame rate is capped at 60.
/// </summary>
public class FPSTest : MonoBehaviour
{
    private float updateInterval = 0.5F;
    private float accum = 0;
    private int frames = 0;
    private float fpsRate;
    private float totalTime;
    private float timeleft;
    public Text fpsText;
    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 60;
        timeleft = updateInterval;
    }

    // Update is called once per frame
    void Update()
    {
        timeleft -= Time.deltaTime;
        // Scaling by timeScale makes slowed play show a lower value: at timeScale 0.5 and 60 real
        // frames per second, it reports about 30.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            fpsRate = accum / frames;
            fpsText.text = "FPS = " + fpsRate.ToString("f2");
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }

    }
}
