/*
 * Counts a countdown down in scaled time and shows it as mm:ss. The text turns to the alarm colour
 * and a timer sound starts once the remaining time drops below a tenth of the starting value. When
 * the time runs out the object deactivates itself, and OnDisable stops the sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DortaTix;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/HUDTimer")]
    public class HUDTimer : Singleton<HUDTimer>
    {
        [SerializeField]
        Text _timerText;
        float _timer;
        /// <summary>
        /// Threshold for the alarm; it is set to 0 after the alarm fires so the colour change and
        /// sound happen only once per SetTimer call.
        /// </summary>
        float _alarmTime;
        [SerializeField]
        Color _normalColor = Color.white;
        [SerializeField]
        Color _alarmColor = Color.red;

        public float Timer
        {
            get { return _timer; }
            private set { _timer = value; }
        }
        void Update()
        {
            // The time only decreases while it is positive, and a value that ends at or below zero
            // falls through to the deactivation branch.
            if(Timer > 0)
                Timer -= Time.deltaTime;
            if (Timer > 0)
            {
                if(Timer < _alarmTime)
                {
                    _timerText.color = _alarmColor;
                    AkSoundEngine.PostEvent("Play_Timer", gameObject);
                    _alarmTime = 0;
                }
                _timerText.text = GetTimeFormat(Timer);
            }
            else
                gameObject.SetActive(false);
        }
        void OnDisable()
        {
            AkSoundEngine.PostEvent("Stop_Timer", gameObject);
        }
        public void SetTimer(float timeInSeconds)
        {
            Timer = timeInSeconds;
            // The alarm starts in the last tenth of the time: for 60 seconds that is below 6
            // seconds.
            _alarmTime = Timer * 0.1f;
            _timerText.color = _normalColor;
            gameObject.SetActive(true);
        }
        private string GetTimeFormat(float time)
        {
            // For 125.7 seconds, minutes is 2 and seconds is 5, giving "02:05"; values of 10
            // minutes or more are shown without a leading zero, for example "12:30".
            int minutes = Mathf.FloorToInt(time / 60);
            int seconds = Mathf.FloorToInt(time) % 60;
            if (minutes < 10)
            {
                if (seconds < 10)
                    return "0" + minutes + ":0" + seconds;
                return "0" + minutes + ":" + seconds;
            }
            else
            {
                if (seconds < 10)
                    return "" + minutes + ":0" + seconds;
                return "" + minutes + ":" + seconds;
            }

        }
    }
}
