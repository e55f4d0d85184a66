/*
 * Handles the in-game HUD: it keeps the salary text in sync with GameData, pauses and resumes
 * through GameStateUI and TimeManager, runs the ad-revive dialog, fills in the game-over screen
 * and shows bottom popups. The revive flow and the popup flow each store one callback when they
 * start and invoke it when they end, so a new call replaces any callback still pending. Scene
 * changes resume time first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DortaTix;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/General/HUD General Functions")]
    /// <summary>
    /// HUD General Functions object used to implement functionality of some of the HUD elements.
    /// </summary>
    public class HUDGeneralFunctions : Singleton<HUDGeneralFunctions>
    {
        [SerializeField]
        private Text _salaryText;
        [SerializeField]
        private Text[] _objectivesText;
        [SerializeField]
        private Image[] _objectivesImage;
        [SerializeField]
        private Image _badgeImage;

        [SerializeField]
        private RunningPanel _runningPanel;
        public RunningPanel RunningPanel { get { return _runningPanel; } }

        [SerializeField]
        private BottomPopupText _bottomPopupText;

        public BottomPopupText BottomPopupText { get { return _bottomPopupText; } }

        [SerializeField]
        private Text _gameoverTitleText;
        [SerializeField]
        private Image _gameoverBGImage;
        [SerializeField]
        private Sprite _missionPassBGSprite;
        [SerializeField]
        private Sprite _missionFailBGSprite;
        [SerializeField]
        private GameObject _loadingPrefab;

        /// <summary>
        /// Set by ShowGameoverADDialog. It is invoked with true when a rewarded ad finishes, and
        /// with false when the player closes the dialog or when the ad fails and its message is
        /// dismissed.
        /// </summary>
        private System.Action<bool> _adReviveCallback = null;
        private System.Action _bottomPopupHideCallback = null;

        protected override void Awake()
        {
            base.Awake();

            //subscribe to on salary change
            Singleton<GameData>.Instance.event_OnSalaryChange.AddListener(OnSalaryChange);
            // Called once right away so the text shows the current salary before any change event
            // fires.
            OnSalaryChange();
        }

        protected void OnDestroy()
        {
            // The Instance check skips unsubscribing when GameData no longer exists.
            if (Singleton<GameData>.Instance)
                Singleton<GameData>.Instance.event_OnSalaryChange.RemoveListener(OnSalaryChange);
        }

        public void PauseGame()
        {
            GameStateUI.Instance.SetActiveGameState(GameStateUI.State.Paused);
            Singleton<TimeManager>.Instance.PauseGame();
        }

        public void ResumeGame()
        {
            GameStateUI.Instance.SetActiveGameState(GameStateUI.State.Running);
            Singleton<TimeManager>.Instance.ResumeGame();
        }

        /// <summary>
        /// Loads the main menu scene.
        /// </summary>
        public void LoadMenu()
        {
            // Resuming first keeps the paused time state from carrying into the loaded menu.
            Singleton<TimeManager>.Instance.ResumeGame();
            SceneManager.LoadScene("Main");
        }

        public void GameoverADDialogWatchAD()
        {
            // The lambda runs when the ad ends. Only a finished ad revives at once. Any other
            // result switches to the running panels but leaves time paused and shows a message,
            // and the revive is declined once that dialog closes.
            Singleton<ADsManager>.Instance.ShowRewardedVideo(result => 
            {
                if (result == ADShowResult.Finished)
                {
                    GameStateUI.Instance.SetActiveGameState(GameStateUI.State.Running);
                    Singleton<TimeManager>.Instance.ResumeGame();

                    _adReviveCallback(true);
                }
                else
                {
                    GameStateUI.Instance.SetActiveGameState(GameStateUI.State.Running);
                    // The close listener is added before the dialog is shown and removed again in
                    // its handler, so it fires once.
                    Singleton<DialogCanvas>.Instance.PopupTextDialog.Dialog.event_OnClose.AddListener(OnGameOverADFailedDailogClose);
                    Singleton<DialogCanvas>.Instance.ShowPopupTextDialog("AD", "AD failed to show");
                }
                return;
            });
        }

        private void OnGameOverADFailedDailogClose()
        {
            // Removing the listener first keeps later uses of the shared popup dialog from
            // triggering this handler again.
            Singleton<DialogCanvas>.Instance.PopupTextDialog.Dialog.event_OnClose.RemoveListener(OnGameOverADFailedDailogClose);
            Singleton<TimeManager>.Instance.ResumeGame();
            _adReviveCallback(false);
        }

        public void GameoverADDialogClose()
        {
            GameStateUI.Instance.SetActiveGameState(GameStateUI.State.Running);

            Singleton<TimeManager>.Instance.ResumeGame();
            _adReviveCallback(false);
        }

        /// <summary>
        /// Stores the callback, shows the ad-revive panel and pauses time; the game stays paused
        /// until the player watches an ad or closes the dialog.
        /// </summary>
        public void ShowGameoverADDialog(System.Action<bool> callback)
        {
            _adReviveCallback = callback;
            GameStateUI.Instance.SetActiveGameState(GameStateUI.State.GameoverAD);
            Singleton<TimeManager>.Instance.PauseGame();
        }

        /// <summary>
        /// Shows the Gameover Dialog
        /// </summary>
        /// <param name="missionPassed">True if mission was passed</param>
        public void ShowGameoverDialog(bool missionPassed, string[] objectivesText, bool[] objectiveComplete)
        {
            // Fills exactly three objective rows, so both arrays need at least three entries or
            // the indexing throws.
            for (int i = 0; i < 3; i++)
            {
                _objectivesText[i].text = objectivesText[i];
                if (objectiveComplete[i])
                {
                    _objectivesImage[i].sprite = Singleton<SpriteManager>.Instance.ObjectiveCompleted;
                    _objectivesText[i].color = Singleton<ColorManager>.Instance.CompleteObjectiveColor;
                }
                else
                {
                    _objectivesImage[i].sprite = Singleton<SpriteManager>.Instance.ObjectiveNormal;
                    _objectivesText[i].color = Singleton<ColorManager>.Instance.NormalObjectiveColor;
                }
            }

            if (missionPassed)
            {
                _gameoverTitleText.text = "MISSION   COMPLETED";
                _gameoverBGImage.sprite = _missionPassBGSprite;
                GameStateUI.Instance.SetActiveGameState(GameStateUI.State.GameOver);
                _badgeImage.gameObject.SetActive(true);

                // Counts completed objectives over the whole array to pick the medal: 1 gives
                // bronze, 2 silver, 3 gold, and any other count, such as 0, the locked medal. For
                // example, [true, false, true] gives 2 and a silver medal.
                int numObjectivesAchieved = 0;

                for (int i = 0; i < objectiveComplete.Length; i++)
                {
                    if (objectiveComplete[i])
                        numObjectivesAchieved++;
                }
                switch (numObjectivesAchieved)
                {
                    case 1:
                        _badgeImage.sprite = Singleton<SpriteManager>.Instance.BronzeMedal;
                        break;

                    case 2:
                        _badgeImage.sprite = Singleton<SpriteManager>.Instance.SilverMedal;
                        break;

                    case 3:
                        _badgeImage.sprite = Singleton<SpriteManager>.Instance.GoldMedal;
                        break;

                    default:
                        _badgeImage.sprite = Singleton<SpriteManager>.Instance.LockedMedal;
                        break;

                }
            }
            else
            {
                // A failed mission hides the badge entirely.
                _gameoverTitleText.text = "MISSION   FAILED";
                _gameoverBGImage.sprite = _missionFailBGSprite;
                _badgeImage.gameObject.SetActive(false);
                GameStateUI.Instance.SetActiveGameState(GameStateUI.State.GameOver);
            }
        }

        /// <summary>
        /// Restarts the level.
        /// </summary>
        public void RestartLevel()
        {
            Singleton<TimeManager>.Instance.ResumeGame();
            // Stores the current level's environment and level ids as the active selection before
            // loading starts.
            Singleton<SavegameManager>.Instance.userData.missionSelectionData.activeEnvironment = Level.ActiveLevel.EnvironmentId;
            Singleton<SavegameManager>.Instance.userData.missionSelectionData.ActiveEnvironementData.activeLevel = Level.ActiveLevel.LevelId;
            PlayGame();
        }

        /// <summary>
        /// Continues to the next level.
        /// </summary>
        public void ContinueToNextLevel()
        {
            Singleton<TimeManager>.Instance.ResumeGame();
            PlayGame();
        }

        /// <summary>
        /// Starts loading by spawning the loading prefab; both restart and continue use it.
        /// </summary>
        private void PlayGame()
        {
            Instantiate(_loadingPrefab);
        }

        private void OnSalaryChange()
        {
            // The format "#,##0" groups thousands and drops decimals; for example, 1234567 shows
            // as 1,234,567 with a comma group separator.
            _salaryText.text = Singleton<GameData>.Instance.Salary.ToString("#,##0");
        }

        /// <summary>
        /// Posts bottom text popup dialog.
        /// </summary>
        /// <param name="text"> The text to pop up.</param>
        /// <param name="hideHUD"> Whether to hide HUD or not.</param>
        /// <param name="hideCallback">Callback which gets called after the popup is hidden.</param>
        public void ShowBottomPopupText(string text, bool hideHUD = true, System.Action hideCallback = null)
        {
            _bottomPopupHideCallback = hideCallback;
            // With hideHUD false the HUD stays visible alongside the dialog panel; with true only
            // the dialog panel shows.
            if (!hideHUD)
                RunningPanel.ShowHUDAndDialogPanel(true);
            else
                RunningPanel.ShowDialogPanel(true);

            // OnHideBottomPopupText is passed to the popup as its hide callback; it restores the
            // HUD panel and then runs the caller's callback.
            BottomPopupText.ShowPopup(text, OnHideBottomPopupText);
        }

        public void HideBottomPopupText()
        {
            BottomPopupText.HidePopup();
        }

        private void OnHideBottomPopupText()
        {
            RunningPanel.ShowHUDPanel(true);
            // The callback is cleared before running, so it fires at most once per popup and may
            // show another popup with its own callback.
            if (_bottomPopupHideCallback != null) 
            {
                System.Action hideCallback = _bottomPopupHideCallback;
                _bottomPopupHideCallback = null;
                hideCallback();
            }
        }
    }
}
