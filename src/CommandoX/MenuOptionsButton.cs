/*
 * Opens and closes an options dropdown by sliding its RectTransform with a coroutine, and toggles
 * a notification icon. Click switches between the two states, and while the dropdown is open any
 * left mouse release closes it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/GUI/Menu Options Button")]
    [RequireComponent(typeof(Button))]
    public class MenuOptionsButton : MonoBehaviour
    {
        [SerializeField]
        RectTransform _optionDropdownTransform;
        [SerializeField]
        GameObject _notificationIcon;
        bool _dropdownOpen;

        void Update()
        {
            if (_dropdownOpen)
            {
                // Any release of the left mouse button closes the dropdown, whether or not it was
                // over the dropdown.
                if (Input.GetMouseButtonUp(0))
                    CloseDropdown();
            }
        }
        public void SetNotificationIconStatus(bool enabled)
        {
            _notificationIcon.SetActive(enabled);
        }
        public void Click()
        {
            if (_dropdownOpen)
                CloseDropdown();
            else
                OpenDropdown();
        }

        void OpenDropdown()
        {
            // Stops a slide that is already running so only one coroutine moves the dropdown.
            StopAllCoroutines();
            StartCoroutine(DropdownCorutine(true));
        }
        void CloseDropdown()
        {
            StopAllCoroutines();
            StartCoroutine(DropdownCorutine(false));
        }
        IEnumerator DropdownCorutine(bool open, float speed = 8.0f)
        {
            // The open flag is set one frame late, so the mouse release that triggered Click is
            // not also seen by Update and does not close the dropdown at once.
            yield return null;
            _dropdownOpen = open;
            Vector2 targetPos;
            if (open)
                targetPos = new Vector2(_optionDropdownTransform.anchoredPosition.x, _optionDropdownTransform.sizeDelta.y);
            else
                targetPos = new Vector2(_optionDropdownTransform.anchoredPosition.x, 0);

            while (Mathf.Abs(_optionDropdownTransform.localPosition.y - targetPos.y) > 0.1f)
            {
                // Each frame covers about deltaTime × 8 of the remaining distance, and the loop
                // stops within 0.1 units of the target.
                _optionDropdownTransform.anchoredPosition = Vector2.Lerp(_optionDropdownTransform.anchoredPosition, targetPos, Time.deltaTime * speed);
                yield return null;
            }
        }
    }
}
