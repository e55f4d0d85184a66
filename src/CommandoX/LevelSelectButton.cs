/*
 * Drives one level tile in the mission selection UI: its name, picture, medal, lock overlay,
 * selection highlight and up to a handful of objective rows. SetStatus picks the medal sprite,
 * whether the button can be clicked, and whether the lock icon or the objective rows are shown.
 * The objective rows use the same completed and normal sprites and colours as the in-game HUD.
 * Clicking forwards the button id to the MissionSelectPanel singleton, which changes the active
 * level.
 */
using UnityEngine;
using UnityEngine.UI;
using DortaTix;

namespace CommandoX
{    
    [AddComponentMenu("CommandoX/GUI/Level Select Button")]
    [RequireComponent(typeof(Button))]
    public class LevelSelectButton : MonoBehaviour
    {
        /// <summary>
        /// Also stored as a level's lockStatus in MissionSelectionData, so renaming or reordering
        /// entries changes what saved or serialized data means.
        /// </summary>
        public enum ButtonStatus
        {
            Locked,
            Unlocked,
            Bronze,
            Silver,
            Gold
        }


        [SerializeField]
        Button _button;

        [SerializeField]
        Image _image;

        [SerializeField]
        Text _levelNameText;

        [SerializeField]
        Image _medalImage;

        [SerializeField]
        Image _selectionImage;

        [SerializeField]
        Image _lockImage;

        /// <summary>
        /// Parallel to _objectiveText: entry x of each array belongs to the same objective row.
        /// </summary>
        [SerializeField]
        Image[] _objectiveImage;
        [SerializeField]
        Text[] _objectiveText;


        public void SetLevelName(string name)
        {
            _levelNameText.text = name;
        }
        public void SetImage(Sprite image)
        {
            _image.sprite = image;
        }
        public void SetStatus(ButtonStatus status)
        {
            switch (status)
            {
                // A locked tile cannot be clicked, shows the lock, and hides every objective row.
                case ButtonStatus.Locked:
                    _button.interactable = false;
                    _medalImage.sprite = Singleton<SpriteManager>.Instance.LockedMedal;
                    _lockImage.gameObject.SetActive(true);
                    // The loop length comes from the text array, so the image array must be at
                    // least as long.
                    for (int x = 0; x < _objectiveText.Length; x++)
                    {
                        _objectiveText[x].gameObject.SetActive(false);
                        _objectiveImage[x].gameObject.SetActive(false);
                    }
                    break;
                // Unlocked uses the same placeholder medal sprite as Locked; only the button
                // state, the lock icon and the objective rows differ.
                case ButtonStatus.Unlocked:
                    _button.interactable = true;
                    _medalImage.sprite = Singleton<SpriteManager>.Instance.LockedMedal;
                    _lockImage.gameObject.SetActive(false);
                    for (int x = 0; x < _objectiveText.Length; x++)
                    {
                        _objectiveText[x].gameObject.SetActive(true);
                        _objectiveImage[x].gameObject.SetActive(true);
                    }
                    break;
                // Bronze, Silver and Gold all behave like Unlocked and differ only in the medal
                // sprite.
                case ButtonStatus.Bronze:
                    _button.interactable = true;
                    _medalImage.sprite = Singleton<SpriteManager>.Instance.BronzeMedal;
                    _lockImage.gameObject.SetActive(false);
                    for (int x = 0; x < _objectiveText.Length; x++)
                    {
                        _objectiveText[x].gameObject.SetActive(true);
                        _objectiveImage[x].gameObject.SetActive(true);
                    }
                    break;
                case ButtonStatus.Silver:
                    _button.interactable = true;
                    _medalImage.sprite = Singleton<SpriteManager>.Instance.SilverMedal;
                    _lockImage.gameObject.SetActive(false);
                    for (int x = 0; x < _objectiveText.Length; x++)
                    {
                        _objectiveText[x].gameObject.SetActive(true);
                        _objectiveImage[x].gameObject.SetActive(true);
                    }
                    break;
                case ButtonStatus.Gold:
                    _button.interactable = true;
                    _medalImage.sprite = Singleton<SpriteManager>.Instance.GoldMedal;
                    _lockImage.gameObject.SetActive(false);
                    for (int x = 0; x < _objectiveText.Length; x++)
                    {
                        _objectiveText[x].gameObject.SetActive(true);
                        _objectiveImage[x].gameObject.SetActive(true);
                    }
                    break;
            }
        }
        public void SetSelected(bool selected)
        {
            if (selected)
                _selectionImage.gameObject.SetActive(true);
            else
                _selectionImage.gameObject.SetActive(false);
        }
        public void Click(int buttonId)
        {
            // The id comes from the caller, not from this component, so each tile has to be wired
            // with its own level index.
            Singleton<MissionSelectPanel>.Instance.SetActiveLevel(buttonId);
        }
        public void SetObjectiveCompletionStatus(int objectiveId, bool completed)
        {
            // The same sprite and colour pair as HUDObjectivePanel.SetObjectiveStatus, so the menu
            // and the in-game HUD show completion the same way.
            if(completed)
            {
                _objectiveImage[objectiveId].sprite = Singleton<SpriteManager>.Instance.ObjectiveCompleted;
                _objectiveText[objectiveId].color = Singleton<ColorManager>.Instance.CompleteObjectiveColor;
            }
            else
            {
                _objectiveImage[objectiveId].sprite = Singleton<SpriteManager>.Instance.ObjectiveNormal;
                _objectiveText[objectiveId].color = Singleton<ColorManager>.Instance.NormalObjectiveColor;
            }
        }
        public void SetObjectiveText(int objectiveId, string objectiveText)
        {
            // Stored in upper case regardless of how the level data spells it.
            _objectiveText[objectiveId].text = objectiveText.ToUpper();
        }

    }
}
