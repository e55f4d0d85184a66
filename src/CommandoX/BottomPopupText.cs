using System;
using UnityEngine;
using UnityEngine.UI;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/BottomPopupText")]
    public class BottomPopupText : MonoBehaviour
    {
        [SerializeField]
        Text _text;
        Action _hideCallback;

        public bool IsVisible
        {
            get
            {
                return this.gameObject.activeSelf;
            }
        }

        /// <summary>
        /// A new show replaces any pending callback without calling it.
        /// </summary>
        public void ShowPopup(string text, Action hideCallback = null)
        {
            _hideCallback = hideCallback;

            _text.text = text;

            this.gameObject.SetActive(true);
        }
        /// <summary>
        /// The callback runs once after hiding and is cleared before it runs, so a second
        /// HidePopup does not repeat it and the callback may show the popup again.
        /// </summary>
        public void HidePopup()
        {
            this.gameObject.SetActive(false);

            if (_hideCallback != null)
            {
                Action hideCallback = _hideCallback;
                _hideCallback = null;
                hideCallback();
            }
        }
    }
}
