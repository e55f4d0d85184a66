/*
 * Singleton canvas that holds a popup text dialog and a raycast blocker object. Callers reach it
 * through Singleton<DialogCanvas>.Instance to show a titled message or to switch the blocker on
 * and off.
 */
using UnityEngine;
using DortaTix;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/DialogCanvas")]
    public class DialogCanvas : Singleton<DialogCanvas>
    {
        [SerializeField]
        private PopupTextDialog _popupTextDialog;
        public PopupTextDialog PopupTextDialog { get { return _popupTextDialog; } }

        [SerializeField]
        private GameObject _raycastBlockerDialog;

        void OnDestroy()
        {
            Destroy(gameObject);
        }

        public void ShowPopupTextDialog(string title, string content)
        {
            PopupTextDialog.ShowDialog(title, content);
        }

        public void ShowRaycastBlockerDialog(bool show = true)
        {
            _raycastBlockerDialog.SetActive(show);
        }

    }
}
