using UnityEngine;
using DortaTix;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/CheatsCanvas")]
    public class CheatsCanvas : MonoBehaviour
    {
        private float _initTimeScale;   //Time scale before cheats panel is opened

        private void Awake()
        {
            // Captured when the canvas is created, so Close restores the scale in effect then,
            // which is not necessarily 1.
            _initTimeScale = Time.timeScale;
        }

        /// <summary>
        /// Checks and applies the cheat of a given code.
        /// </summary>
        public void ApplyCheat(string code)
        {
            Singleton<CheatsManager>.Instance.ApplyCheat(code);
        }

        /// <summary>
        /// Closes the cheat canvas object.
        /// </summary>
        public void Close()
        {
            // Destroy takes effect at the end of the frame, so the line below still runs.
            Destroy(gameObject);
            Time.timeScale = _initTimeScale;
        }
    }
}
