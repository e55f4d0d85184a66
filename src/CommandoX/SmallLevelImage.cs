/*
 * Shows a small banner reading "Season N: level name". It drops into view when no top-menu panel
 * is open and slides away when one is. Update checks only on mouse or touch release. _dropdownOpen
 * holds the requested state, so repeated releases do not restart the motion. A coroutine moves the
 * anchored y toward 50 when open or 0 when closed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace CommandoX
{
  [AddComponentMenu("CommandoX/GUI/Small Level Image")]
  public class SmallLevelImage : MonoBehaviour
  {
    [SerializeField]
    private MultiPanel _topMenuMultiPanel;

    [SerializeField]
    private Text _levelText;

    [SerializeField]
    private RectTransform _rectTransform;

    private bool _dropdownOpen = false;

    private IEnumerator Start()
    {
      // The first open happens on the frame after Start and does not look at the menu's state.
      yield return null;
      OpenDropdown();
    }

    private void Update()
    {
      if (Input.GetMouseButtonUp(0))
      {
        // A negative ActivePanel is treated as no panel being open.
        if (_topMenuMultiPanel.ActivePanel < 0)
        {
          if (_dropdownOpen == false)
          {
            OpenDropdown();
          }
        }
        else
        {
          if (_dropdownOpen)
          {
            CloseDropdown();
          }
        }
      }
    }

    private void OpenDropdown()
    {
      // The text is refreshed only when opening, so it shows the active season and level at that
      // moment.
      _levelText.text =
        "Season " +
        SavegameManager.Instance.userData.missionSelectionData.activeEnvironment +
        ": " +
        SavegameManager.Instance.userData.missionSelectionData.ActiveEnvironementData.ActiveLevel.name;

      StopAllCoroutines();
      StartCoroutine(DropdownCorutine(true, 8.0f));
    }

    private void CloseDropdown()
    {
      StopAllCoroutines();
      StartCoroutine(DropdownCorutine(false, 8.0f));
    }

    private IEnumerator DropdownCorutine(bool open, float speed = 8.0f)
    {
      // The flag is set before the delay, so another release during the half-second wait does not
      // start a second open.
      _dropdownOpen = open;

      yield return null;

      Vector2 targetPos;

      if (open)
      {
        targetPos = new Vector2(_rectTransform.anchoredPosition.x, 50.0f);
        // Opening waits 0.5 s of scaled time before moving; closing starts at once.
        yield return new WaitForSeconds(0.5f);
      }
      else
      {
        targetPos = new Vector2(_rectTransform.anchoredPosition.x, 0.0f);
      }

      // Each frame covers deltaTime × speed of the remaining gap: at 60 fps and speed 8, about
      // 13%. The banner therefore eases in and stops within 0.1 units of the target rather than
      // exactly on it.
      while (Mathf.Abs(_rectTransform.anchoredPosition.y - targetPos.y) > 0.1f)
      {
        _rectTransform.anchoredPosition = Vector2.Lerp(_rectTransform.anchoredPosition, targetPos, Time.deltaTime * speed);
        yield return null;
      }
    }
  }
}
