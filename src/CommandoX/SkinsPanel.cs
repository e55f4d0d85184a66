/*
 * Builds the skin grid at Start. It clones a template SkinButton child once per saved skin, sizes
 * the container to fit the rows, then removes the template. Tile clicks come back to
 * OnSkinButtonClick. For a locked skin it checks stars, then cash, then buys and activates it; an
 * owned skin is simply activated. UpdateSkinsDisplay then refreshes the lock and selection state
 * of every tile. Skin index, tile index and activeSkin all use the same numbering.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CommandoX
{
  [AddComponentMenu("CommandoX/SkinsPanel")]
  public class SkinsPanel : DortaTix.Singleton<SkinsPanel>
  {
    [SerializeField]
    private RectTransform _skinButtonsContainer;

    private SkinButton[] _skinButtons;

    private void Start()
    {
      // The first SkinButton found serves as the template; clones share its parent so the grid
      // layout places them.
      SkinButton skinButton = GetComponentInChildren<SkinButton>();
      _skinButtons = new SkinButton[SavegameManager.Instance.userData.skinsData.skins.Length];

      for (int i = 0; i < _skinButtons.Length; i++)
      {
        GameObject skinButtonGameObject = GameObject.Instantiate(skinButton.gameObject, skinButton.transform.parent);

        _skinButtons[i] = skinButtonGameObject.GetComponent<SkinButton>();

        // The copy gives each lambda its own index instead of the shared loop variable, which
        // would end at Length for every listener.
        int buttonId = i;
        skinButtonGameObject.GetComponent<Button>().onClick.AddListener(() => { _skinButtons[buttonId].Click(buttonId); });

        _skinButtons[i].SetSkinName(SavegameManager.Instance.userData.skinsData.skins[i].name);
        _skinButtons[i].SetSkinImage(SavegameManager.Instance.userData.skinsData.skins[i].sprite);
        _skinButtons[i].SetCharacterImage(SavegameManager.Instance.userData.skinsData.skins[i].characterSprite);
        _skinButtons[i].SetRequiredStars(SavegameManager.Instance.userData.skinsData.skins[i].starsRequired);
        _skinButtons[i].SetBuyCost(SavegameManager.Instance.userData.skinsData.skins[i].cost);
      }

      // Initialize buttons container height.
      Vector2 size = _skinButtonsContainer.sizeDelta;

      GridLayoutGroup gridLayout = _skinButtonsContainer.GetComponent<GridLayoutGroup>();
      // Height = rows × template height + top and bottom padding + spacing between rows. Example:
      // 7 skins in 3 columns gives 3 rows; with height 200, padding 10 + 10 and spacing 20 that is
      // 600 + 20 + 40 = 660.
      size.y = (Mathf.CeilToInt(_skinButtons.Length / (float)gridLayout.constraintCount) * skinButton.GetComponent<RectTransform>().sizeDelta.y) + gridLayout.padding.top + gridLayout.padding.bottom + (gridLayout.spacing.y * (Mathf.CeilToInt(_skinButtons.Length / (float)gridLayout.constraintCount) - 1));
      _skinButtonsContainer.sizeDelta = size;

      // The template is destroyed only after its height has been read above.
      GameObject.Destroy(skinButton.gameObject);

      UpdateSkinsDisplay();
    }

    /// <summary>
    /// skinId must be a valid index. The checks run in order: locked, stars, then cash. A failed
    /// check shows a dialog and changes no data.
    /// </summary>
    public void OnSkinButtonClick(int skinId)
    {
      if (SavegameManager.Instance.userData.skinsData.skins[skinId].locked)
      {
        if (GameData.Instance.TotalStarsCollected >= SavegameManager.Instance.userData.skinsData.skins[skinId].starsRequired)
        {
          if (GameData.Instance.Salary >= SavegameManager.Instance.userData.skinsData.skins[skinId].cost)
          {
            // A purchase takes the cost from Salary, unlocks the skin and makes it active, all in
            // the same click.
            GameData.Instance.Salary -= SavegameManager.Instance.userData.skinsData.skins[skinId].cost;
            SavegameManager.Instance.userData.skinsData.skins[skinId].locked = false;
            SavegameManager.Instance.userData.skinsData.activeSkin = skinId;
          }
          else
          {
            DialogCanvas.Instance.ShowPopupTextDialog(SavegameManager.Instance.userData.skinsData.skins[skinId].name, "You don't have enough cash to purchase this skin");
          }
        }
        else
        {
          DialogCanvas.Instance.ShowPopupTextDialog(SavegameManager.Instance.userData.skinsData.skins[skinId].name, "You need more stars to purchase this skin");
        }
      }
      else
      {
        SavegameManager.Instance.userData.skinsData.activeSkin = skinId;
      }

      // Runs on every path, including failures, so the tiles always match the saved data.
      UpdateSkinsDisplay();
    }

    private void UpdateSkinsDisplay()
    {
      for (int i = 0; i < _skinButtons.Length; i++)
      {
        _skinButtons[i].SetLocked(SavegameManager.Instance.userData.skinsData.skins[i].locked);
        _skinButtons[i].SetSelected(false);
      }

      // Every tile is cleared first, so only the active skin stays highlighted.
      _skinButtons[SavegameManager.Instance.userData.skinsData.activeSkin].SetSelected(true);
    }
  }
}
