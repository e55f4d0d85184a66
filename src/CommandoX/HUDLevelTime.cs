using UnityEngine;
using UnityEngine.UI;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/HUDLevelTime")]
    /// <summary>
    /// HUD Level Time object used to implement HUD time of the level countdown.
    /// </summary>
    public class HUDLevelTime : MonoBehaviour
    {
        [SerializeField]
        private Text _timeText;

        void Update()
        {
            // Shows the time passed, not the time left, refreshed every frame.
            _timeText.text = GetTimeFormat(Level.ActiveLevel.TimePassed);
        }

        /// <summary>
        /// Returns a formatted time string.
        /// </summary>
        private string GetTimeFormat(float time)
        {
            // Zero-padded to two digits: 125.7 s gives "02:05", and from 100 minutes the minutes
            // take three digits.
            int minutes = Mathf.FloorToInt(time / 60);
            int seconds = Mathf.FloorToInt(time) % 60;

            if (minutes < 10)
            {
                if (seconds < 10)
                    return "0" + minutes + ":0" + seconds;
                else
                    return "0" + minutes + ":" + seconds;
            }
            else
            {
                if (seconds < 10)
                    return string.Empty + minutes + ":0" + seconds;
                else
                    return string.Empty + minutes + ":" + seconds;
            }
        }
    }
}
