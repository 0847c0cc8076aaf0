/*
 * Debug overlay that shows a frame rate and the used heap size near the bottom-right corner of the
 * screen, shifted by Location_x and Location_y. Update counts frames until at least m_refreshTime
 * seconds have passed, then stores the average as a whole number. OnGUI draws the last stored
 * value each GUI pass.
 */
using UnityEngine;
using System.Text;

public class FPS : MonoBehaviour
{
    private int m_frameCounter;
    private float m_timeCounter;
    private float m_lastFramerate;
    public float m_refreshTime = 1.0f;

	public float Location_x=0;
	public float Location_y=0;

    private GUIStyle Style = new GUIStyle();
    private StringBuilder Text = new StringBuilder();

	void Start()
	{
		// A disabled MonoBehaviour gets no Update or OnGUI calls, so the overlay does no work
		// unless GameDataManager.isDebug is true at Start.
		enabled = GameDataManager.isDebug;

        Style.fontSize = 24;
        Style.normal.textColor = new Color(0.9f, 0.9f, 0.9f, 1.0f);
        Style.alignment = TextAnchor.LowerRight;
	}
    void Update()
    {
        if (m_timeCounter < m_refreshTime)
        {
            m_timeCounter += Time.deltaTime;
            m_frameCounter++;
        }
        else
        {
            // The rate is cast to int, which truncates it: 61 frames over 1.01 s gives 60.39,
            // which is shown as 60.
            m_lastFramerate = (int)((float)m_frameCounter / m_timeCounter);
            m_frameCounter = 0;
            m_timeCounter = 0.0f;
        }
    }
    void OnGUI()
    {
        Text.Length = 0;
        GUI.Label(new Rect(Screen.width + Location_x, Screen.height + Location_y, 0, 0), Text.Append("FPS ").Append(m_lastFramerate).ToString(), Style);
		Text.Length = 0;
        // usedHeapSize is in bytes, and 0.000976 is about 1/1024, so squaring it turns bytes into
        // megabytes, shown with one decimal place.
        GUI.Label(new Rect(Screen.width + Location_x, Screen.height + Location_y + 20, 0, 0), Text.Append("MEN ").Append(((float)Profiler.usedHeapSize * Mathf.Pow(0.000976f,2)).ToString("f1")).ToString(), Style);
    }
}
