/*
 * Holds two on-screen frame-rate readouts drawn with GUI.Label in the 100 by 30 rect at the top
 * left. FPSControl averages per-frame rates over updateInterval windows, colours the text, and
 * after a long run of slow windows asks EffectManager once for a lower effect configuration.
 * FPSDisplay shows a smoothed frame time and rate.
 */
using Destiny.Game;
using UnityEngine;

public class FPSControl : MonoBehaviour
{
    void Start()
    {
        timeleft = updateInterval;
        textStyle = new GUIStyle();
        textStyle.normal.textColor = Color.green;
        fpsRect = new Rect(0, 0, 100, 30);
    }

    void Update()
    {
        // The delta uses real time, but each sample is multiplied by Time.timeScale, so 60 real
        // fps at timeScale 2 reads as 120.
        float delta = Time.realtimeSinceStartup - _LastTime;
        _LastTime = Time.realtimeSinceStartup;
        timeleft -= delta;
        accum += Time.timeScale/delta;
        ++frames;

        if (timeleft <= 0.0)
        {
            // The average of the per-frame rates gathered over the window that just ended.
            lastFps = accum/frames;
            // Green at 25 or more, yellow above 15, red otherwise.
            textStyle.normal.textColor = lastFps >= 25
                ? Color.green
                : lastFps > 15 ? Color.yellow : Color.red;
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;

            if (!hasNoticeChangeEffect)
            {
                if (lastFps < 20)
                {
                    // Counts consecutive windows below 20 fps; a single faster window resets the
                    // count.
                    continousLowFrameTimes++;
                }
                else
                {
                    continousLowFrameTimes = 0;
                }
                if (continousLowFrameTimes > 20)
                {
                    // After 21 slow windows in a row, about 10.5 s at the default 0.5 s window,
                    // the effect config is lowered, and this happens only once.
                    hasNoticeChangeEffect = true;
                    EffectManager.AdvanceLowConfig();
                }
            }
        }
    }

    void OnGUI()
    {
        GUI.Label(fpsRect, string.Format("FPS {0:0.0}", lastFps), textStyle);
    }

    /// <summary>
    /// Window length in seconds for each averaged reading.
    /// </summary>
    public float updateInterval = 0.5f;

    private float accum = 0;
    private int frames = 0;
    private float timeleft;
    private float _LastTime;
    private Rect fpsRect;
    private float lastFps;
    private GUIStyle textStyle;

    private bool hasNoticeChangeEffect = false;
    private int continousLowFrameTimes = 0;
}

public class FPSDisplay : MonoBehaviour  
{  
    float deltaTime = 0.0f;
    Rect fpsRect;

    private float lastMsec;
    private float lastFps;
    private GUIStyle textStyle;
    private string fpsText;

    void Start()
    {
        textStyle = new GUIStyle();
        textStyle.normal.textColor = Color.green;
        fpsRect = new Rect(0, 0, 100, 30);
    }

    void Update()  
    {  
        // Exponential smoothing that moves 10% toward each new frame time; with a steady 0.02 s it
        // settles at 20 ms and 50 fps, shown in green.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        lastMsec = deltaTime*1000.0f;
        lastFps = 1.0f/deltaTime;

        textStyle.normal.textColor = lastFps >= 30
            ? Color.green
            : lastFps > 10 ? Color.yellow : Color.red;
    }

    void OnGUI()  
    {  
        fpsText = string.Format("{0:0.0} ms ({1:0.0} fps)", lastMsec, lastFps);
        GUI.Label(fpsRect, fpsText, textStyle);
    }  
}
