/*
 * Slides between two season panels, titled Weapons and Skins, with left and right buttons. Each
 * click updates the active index and the buttons' interactability, steps the top panel's title,
 * and starts a coroutine that moves the new panel in and the old one out over about 0.4 seconds of
 * unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DortaTix;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/GUI/Gears Panel")]
    public class GearsPanel : Singleton<GearsPanel>
    {
        [SerializeField]
        private Button _leftButton;
        [SerializeField]
        private Button _rightButton;
        [SerializeField]
        private RectTransform[] _seasonPanels;
        [SerializeField]
        private SeasonTopPanel _topPanel;

        private int _activeSeasonPanel = 0;
        /// <summary>
        /// Horizontal local offset where an off-screen panel rests.
        /// </summary>
        private float _panelOffPos = 1920;

        private void Start()
        {
            // Places panel 0 at the center and panel 1 off to the right and hidden, which matches
            // index 0 and a disabled left button.
            _seasonPanels[0].localPosition = new Vector3(0f, _seasonPanels[0].localPosition.y, 0f);
            _seasonPanels[1].localPosition = new Vector3(_panelOffPos, _seasonPanels[1].localPosition.y, 0f);
            _seasonPanels[1].gameObject.SetActive(false);

            _activeSeasonPanel = 0;
            _leftButton.interactable = false;

            _topPanel.Titles = new string[] { "Weapons", "Skins" };
            _topPanel.SetTitleDirect(0);
        }

        public void LeftButtonClick()
        {
            if (_activeSeasonPanel > 0)
            {
                _activeSeasonPanel--;
                // Stopping the running slide means only one coroutine moves the panels at a time.
                StopAllCoroutines();
                StartCoroutine(SetActiveSeason(-1));
                _rightButton.interactable = true;

                if (_activeSeasonPanel == 0)
                    _leftButton.interactable = false;


                _topPanel.SetPreviousTitle();
            }
        }

        public void RightButtonClick()
        {
            if(_activeSeasonPanel <2)
            {
                _activeSeasonPanel++;
                StopAllCoroutines();
                StartCoroutine(SetActiveSeason());
                _leftButton.interactable = true;

                if (_activeSeasonPanel == 1)
                    _rightButton.interactable = false;

                _topPanel.SetNextTitle();
            }           
        }

        /// <summary>
        /// direction: 1 slides the new panel in from the right and the old one out to
        /// the left, and -1 does the reverse.
        /// </summary>
        private IEnumerator SetActiveSeason(int direction = 1)
        {
            int _lastActivePanel;

            // With two panels, the one that isn't active is the one being slid out.
            if (_activeSeasonPanel == 0)
                _lastActivePanel = 1;
            else
                _lastActivePanel = 0;

            _seasonPanels[_activeSeasonPanel].gameObject.SetActive(true);

            float timer1 = 0;
            bool continueLoop1 = true;
            while (continueLoop1)
            {
                continueLoop1 = false;
                // Example: direction 1 lerps the new panel from x 1920 to 0 and the old one from 0
                // to -1920; direction -1 mirrors both.
                _seasonPanels[_activeSeasonPanel].localPosition = new Vector3(Mathf.Lerp(_panelOffPos * direction, 0, EasingEquations.easeOutQuad(0, 1, timer1)), _seasonPanels[_activeSeasonPanel].localPosition.y, 0f);
                _seasonPanels[_lastActivePanel].localPosition = new Vector3(Mathf.Lerp(0, -_panelOffPos * direction, EasingEquations.easeOutQuad(0, 1, timer1)), _seasonPanels[_lastActivePanel].localPosition.y, 0f);

                // The panels are placed before the timer advances, and one more frame runs after
                // the timer is clamped to 1, so the last frame puts both panels exactly at their
                // end positions. At 2.5 per second the slide lasts about 0.4 seconds.
                if (timer1 < 1f)
                {
                    timer1 += Time.unscaledDeltaTime * 2.5f;
                    timer1 = Mathf.Clamp01(timer1);
                    continueLoop1 = true;
                }

                yield return null;
            }

            // The outgoing panel is hidden only after the slide completes.
            _seasonPanels[_lastActivePanel].gameObject.SetActive(false);
           
        }
    }
}
