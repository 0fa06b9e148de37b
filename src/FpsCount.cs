/*
 * Shows a frames-per-second figure in a UI Text, rewritten every frame from a counter that
 * restarts each time more than one second of level time has passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class FpsCount : MonoBehaviour {
    public float UpdateInterval = 0.5F;
    public Text txt;
    float m_LastInterval;
    int m_Frames = 0;
    float timeA;
    public int fps = 0;
    public int lastFPS = 0;

    
    void Start()
    {
        m_LastInterval = Time.realtimeSinceStartup;
        m_Frames = 0;
        timeA = Time.timeSinceLevelLoad;
    }

    void Update()
    {
        ++m_Frames;

        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > m_LastInterval + UpdateInterval)
        {
            float currentFps = m_Frames / (timeNow - m_LastInterval);
            float ms = 1000.0f / Mathf.Max(currentFps, 0.00001F);
            m_Frames = 0;
            m_LastInterval = timeNow;
        }
        if (Time.timeSinceLevelLoad - timeA > 1f)
        {
            // The +1 counts the frame that crosses the second, which skips the else branch; e.g.
            // 59 increments during the second plus this frame shows 60.
            lastFPS = fps + 1;
            timeA = Time.timeSinceLevelLoad;
            fps = 0;
        }else
        {
            fps++;
        }
        txt.text = lastFPS + string.Empty;
    }
}
