/*
 * Plays the game-over intro each time the object is enabled. It fades a black backdrop in, then a
 * background image, then pauses the game and reveals the content panel. It uses unscaled time, so
 * it still runs when the time scale is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DortaTix;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/GUI/Gameover Screen Fade")]
    public class GameoverScreenFade : MonoBehaviour
    {
        [SerializeField]
        private Image _bgBlackImage;
        [SerializeField]
        private Image _bgImage;
        [SerializeField]
        private GameObject _contentPanel;

        private void OnEnable()
        {
            // Stopping first keeps a re-enable from running two fades that fight over the same
            // colors.
            StopAllCoroutines();
            StartCoroutine(FadeIn());
        }

        /// <summary>
        /// Fades the screen in.
        /// </summary>
        private IEnumerator FadeIn()
        {
            _bgBlackImage.color = new Color(0f, 0f, 0f, 0f);
            _bgImage.color = new Color(1f, 1f, 1f, 0f);
            _contentPanel.SetActive(false);

            float t = 0f;
            while (t < 1f)
            {
                _bgBlackImage.color = new Color(0f, 0f, 0f, t);
                // At 0.5 per second this first fade takes about two seconds; the second, at 1 per
                // second, takes about one.
                t += Time.unscaledDeltaTime * 0.5f;
                yield return null;
            }
            _bgBlackImage.color = Color.black;

            t = 0f;
            while (t < 1f)
            {
                _bgImage.color = new Color(1f, 1f, 1f, t);
                t += Time.unscaledDeltaTime * 1f;
                yield return null;
            }
            _bgImage.color = Color.white;

            yield return new WaitForSecondsRealtime(0.2f);
            Singleton<TimeManager>.Instance.PauseGame();
            _contentPanel.SetActive(true);
        }
    }
}
