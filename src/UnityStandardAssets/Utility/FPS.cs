using UnityEngine.UI;

namespace UnityStandardAssets.Utility
{
    using UnityEngine;


    [RequireComponent(typeof (Text))]
    public class FPS : MonoBehaviour
    {
        
        // Attach this to a Text to make a frames/second indicator.
        // It counts frames over each measure period,
        // so the display does not keep changing wildly.

        const float fpsMeasurePeriod = 0.5f;
        private int m_FpsAccumulator = 0;
        private float m_FpsNextPeriod = 0;
        private int m_CurrentFps;
        const string display = "{0}";


        public Text m_Text;
        public GameObject obj;
        // Use this for initialization
        private void Start()
        {
            
            // A missing "FPS:" key reads as 0 and hides obj. Values other than 0 or 1 leave obj as
            // it was.
            if (PlayerPrefs.GetInt("FPS:") == 1)
            {
                obj.SetActive(true);
            }
            if (PlayerPrefs.GetInt("FPS:") == 0)
            {
                obj.SetActive(false);
            }

            // Real time is used, so the counter ignores Time.timeScale.
            m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
            m_Text = GetComponent<Text>();
        }


        // Update is called once per frame
        private void Update()
        {
            // measure average frames per second
            m_FpsAccumulator++;
            if (Time.realtimeSinceStartup > m_FpsNextPeriod)
            {
                // Frames per 0.5 s are scaled to per second: 30 frames gives 60.
                m_CurrentFps = (int) (m_FpsAccumulator/fpsMeasurePeriod);
                m_FpsAccumulator = 0;
                // Adding the period to the old deadline keeps the windows aligned instead of
                // drifting with frame time.
                m_FpsNextPeriod += fpsMeasurePeriod;
                m_Text.text = string.Format(display, m_CurrentFps);
            }
        }
    }
}
