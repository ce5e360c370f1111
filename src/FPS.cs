using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
    public Text print;

    public string FPS_String = string.Empty;

    float updateInterval = 0.5f;

    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

    void Start()
    {
        // Caps the frame rate at 60.
        Application.targetFrameRate = 60;
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds each frame's rate scaled by timeScale, so a paused game reads 0. Thirty frames at
        // 1/60 s average to 60.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            FPS_String = "FPS = " + (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
            print.text = FPS_String;
        }
    }

}
