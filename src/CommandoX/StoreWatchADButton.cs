/*
 * Rewarded-ad button with a cooldown. Every frame it compares the current local ticks with the
 * saved next-watch time. Once that time has passed, the lock image is hidden; before then, the
 * remaining time is shown and the lock image is visible. Click forwards to StorePanel only after
 * the cooldown has passed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CommandoX
{
  [AddComponentMenu("CommandoX/StoreWatchADButton")]
  public class StoreWatchADButton : MonoBehaviour
  {
    [SerializeField]
    private Text _cashText;

    [SerializeField]
    private GameObject _lockImage;

    [SerializeField]
    private Text _timerText;

    private System.TimeSpan _timeSpan;
    /// <summary>
    /// Mirrors the lock image so SetActive is called only on a change. It starts true, so the first
    /// check hides the image if the cooldown is over. While the cooldown is still running, the
    /// image keeps its scene state.
    /// </summary>
    private bool _locked = true;

    private void Start()
    {
      UpdateLockStatus();
    }

    private void Update()
    {
      UpdateLockStatus();
    }

    public void Click()
    {
      // The same strict check as UpdateLockStatus, so the button and the lock image agree on when
      // the ad is available.
      if (System.DateTime.Now.Ticks > SavegameManager.Instance.userData.playerData.storeNextWatchADTimeTicks)
      {
        StorePanel.Instance.WatchADButtonClick();
      }
    }

    public void SetRewardCash(float cash)
    {
      _cashText.text = Mathf.FloorToInt(cash).ToString("0,0");
    }

    public void SetTimerText(string text)
    {
      _timerText.text = text;
    }

    public void SetLock(bool locked)
    {
      _lockImage.SetActive(locked);
    }

    private void UpdateLockStatus()
    {
      if (System.DateTime.Now.Ticks > SavegameManager.Instance.userData.playerData.storeNextWatchADTimeTicks)
      {
        if (_locked)
        {
          SetLock(false);
          _locked = false;
        }
      }
      else
      {
        _timeSpan = new System.TimeSpan(SavegameManager.Instance.userData.playerData.storeNextWatchADTimeTicks - System.DateTime.Now.Ticks);
        // Format is minutes:seconds:sixtieths, where the last field is milliseconds / 16.67. Hours
        // are not shown: 2 h 5 m 7.5 s displays as "05:07:30". The timer text is not cleared once
        // the cooldown ends.
        SetTimerText(string.Empty + _timeSpan.Minutes.ToString("D2") + ":" + _timeSpan.Seconds.ToString("D2") + ":" + Mathf.FloorToInt(_timeSpan.Milliseconds / (1000.0f / 60.0f)).ToString("D2"));

        if (_locked == false)
        {
          SetLock(true);
          _locked = true;
        }
      }
    }
  }
}
