/*
 * Shows a strip of season titles, one per text box, centred on the current title index.
 * SetNextTitle and SetPreviousTitle move that index by one and call SetTitle. SetTitle runs a
 * coroutine that slides the bar sideways by half its width and snaps it back. The coroutine then
 * calls SetTitleDirect, which refills the boxes so that box i shows title (index + i - 2). Awake
 * must run before any slide, because the slide distance comes from the width cached there. Boxes
 * with no title are blanked and their images hidden; EnableAllTitleImages shows them all again
 * before each refill.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CommandoX
{
  [AddComponentMenu("CommandoX/SeasonTopPanel")]
  public class SeasonTopPanel : MonoBehaviour
  {
    [SerializeField]
    private RectTransform _titleBar;
    [SerializeField]
    private Text[] _titleTexts;
    [SerializeField]
    private GameObject[] _titleImages;
    [SerializeField]
    private GameObject[] _titleLineImages;
    [SerializeField]
    private string[] _titles;
    [SerializeField]
    private int _currentlyDisplayingTitle;

    /// <summary>
    /// Read once in Awake, so later changes to the bar's size do not change the slide distance.
    /// </summary>
    private float _titleBarWidth;

    private void Awake()
    {
      _titleBarWidth = _titleBar.sizeDelta.x;
    }

    public string[] Titles
    {
      get
      {
        return _titles;
      }
      set
      {
        _titles = value;
      }
    }

    /// <summary>
    /// Move to the previous title.
    /// </summary>
    public void SetPreviousTitle()
    {
      // At index 0 nothing happens, so the index never goes negative.
      if (_currentlyDisplayingTitle > 0)
      {
        _currentlyDisplayingTitle--;

        StopAllCoroutines();
        SetTitle(_currentlyDisplayingTitle, -1);
      }
    }

    /// <summary>
    /// Move to the next title.
    /// </summary>
    public void SetNextTitle()
    {
      // With an empty Titles array the bound is -1, so the index never moves.
      if (_currentlyDisplayingTitle < Titles.Length - 1)
      {
        _currentlyDisplayingTitle++;
        SetTitle(_currentlyDisplayingTitle, 1);
      }
    }

    /// <summary>
    /// Animated title change.
    /// </summary>
    /// <param name="titleId">Title identifier.</param>
    /// <param name="direction">Direction.</param>
    public void SetTitle(int titleId, int direction)
    {
      // A click during a running slide cancels it. The new coroutine's first frame draws at timer
      // 0, so the bar jumps back to centre. The cancelled slide never refills the boxes, but the
      // new one does so with the latest id.
      StopAllCoroutines();
      StartCoroutine(SetTitleCoroutine(titleId, direction));
    }

    /// <summary>
    /// Set Title immediately.
    /// </summary>
    /// <param name="titleId">Title identifier.</param>
    public void SetTitleDirect(int titleId)
    {
      _currentlyDisplayingTitle = titleId;
      EnableAllTitleImages();

      // The offset of -2 puts titleId in the third box. Example with five boxes and titleId 0: the
      // boxes get ids -2, -1, 0, 1, 2, and the first two are blanked.
      for (int i = 0; i < _titleTexts.Length; i++)
      {
        SetTitlePerBox(i, (titleId + i) - 2);
      }
    }

    /// <summary>
    /// SetTitlePerBox only ever hides images, so everything must be shown again before each refill.
    /// </summary>
    private void EnableAllTitleImages()
    {
      for (int i = 0; i < _titleImages.Length; i++)
      {
        _titleImages[i].SetActive(true);
      }

      for (int i = 0; i < _titleLineImages.Length; i++)
      {
        _titleLineImages[i].SetActive(true);
      }
    }

    /// <summary>
    /// An out-of-range box also hides the line images at boxId and boxId + 1. So _titleLineImages
    /// needs one more entry than _titleTexts, and _titleImages needs at least as many entries.
    /// </summary>
    private void SetTitlePerBox(int boxId, int titleId)
    {
      if (titleId >= 0 && titleId < Titles.Length)
      {
        _titleTexts[boxId].text = Titles[titleId];
      }
      else
      {
        _titleTexts[boxId].text = string.Empty;
        _titleImages[boxId].SetActive(false);
        _titleLineImages[boxId].SetActive(false);
        _titleLineImages[boxId + 1].SetActive(false);
      }
    }

    private System.Collections.IEnumerator SetTitleCoroutine(int titleId, int direction)
    {
      float timer = 0.0f;

      bool continueLoop = true;

      while (continueLoop)
      {
        continueLoop = false;

        // x = Lerp(0, -(width / 2) * direction, eased timer). For example, with width 400 and
        // direction 1, x moves from 0 toward -200 (leftward); direction -1 moves it toward +200.
        _titleBar.localPosition = new Vector3(Mathf.Lerp(0.0f, -(_titleBarWidth * 0.5f) * direction, DortaTix.EasingEquations.easeOutQuad(0, 1, timer)), _titleBar.localPosition.y, 0.0f);

        if (timer < 1.0f)
        {
          // Unscaled time keeps the slide running when timeScale is 0. The factor of 5 makes it
          // last about 0.2 s. Clamping stops the timer at exactly 1, so the loop draws one last
          // frame at the full offset before it ends.
          timer += Time.unscaledDeltaTime * 5;
          timer = Mathf.Clamp01(timer);
          continueLoop = true;
        }

        yield return null;
      }

      // Snapping back to centre and refilling at the same time makes the shifted text take the
      // place of the slid-out strip.
      _titleBar.localPosition = new Vector3(0.0f, _titleBar.localPosition.y, 0.0f);

      SetTitleDirect(titleId);
    }
  }
}
