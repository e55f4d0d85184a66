/*
 * Persistent loading screen that loads the active level's main scene and, if one is set, a second
 * scene added on top, while filling a progress bar. Before loading it lists the level's three
 * objectives with their saved completion state. For levels with a second scene the player can
 * watch a rewarded ad for a health pack or press Next; the coroutine is started only once,
 * whichever path reaches LoadLevel first. During loading an optional ad may run, and the screen
 * waits for its callback before destroying itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using DortaTix;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/GUI/Loading Screen")]
    public class LoadingScreen : Singleton<LoadingScreen>
    {
        [SerializeField]
        GameObject _loadingPanel;
        [SerializeField]
        GameObject _preloadPanel;
        [SerializeField]
        Image _loadingBar;
        [SerializeField]
        Image[] _objectiveImage;
        [SerializeField]
        Text[] _objectiveText;

        Coroutine _loadingCoroutine;
        /// <summary>
        /// True when no loading ad is pending; the coroutine waits on it before the screen is
        /// destroyed.
        /// </summary>
        bool _adProcessed = false;

        protected override void Awake()
        {
            base.Awake();
            // Kept alive across the scene change so the coroutine can keep running after the main
            // scene replaces the current one.
            DontDestroyOnLoad(gameObject);

            // Cleared on every loading screen so a health pack is granted only by a finished ad on
            // this visit.
            Singleton<LevelStartData>.Instance.hasHealthPack = false;

            // Assumes three objectives, so both UI arrays and the level's objectives and
            // objectivesCompleted arrays need at least three entries.
            for (int x = 0; x < 3; x++)
            {
                _objectiveText[x].text = Singleton<SavegameManager>.Instance.userData.missionSelectionData.ActiveEnvironementData.ActiveLevel.objectives[x];
                if (Singleton<SavegameManager>.Instance.userData.missionSelectionData.ActiveEnvironementData.ActiveLevel.objectivesCompleted[x])
                {
                    _objectiveImage[x].sprite = Singleton<SpriteManager>.Instance.ObjectiveCompleted;
                    _objectiveText[x].color = Singleton<ColorManager>.Instance.CompleteObjectiveColor;
                }
                else
                {
                    _objectiveImage[x].sprite = Singleton<SpriteManager>.Instance.ObjectiveNormal;
                    _objectiveText[x].color = Singleton<ColorManager>.Instance.NormalObjectiveColor;
                }
            }
        }
        void Start()
        {
            // Levels without a second scene skip the preload choice and start loading at once.
            if (string.IsNullOrEmpty(Singleton<SavegameManager>.Instance.userData.missionSelectionData.ActiveEnvironementData.ActiveLevel.sceneName2))
                ClickNextButton();
        }
        public void ClickWatchADButton()
        {
            // Blocks UI input while the ad is showing; WatchADCallback removes the blocker again
            // for every result.
            Singleton<DialogCanvas>.Instance.ShowRaycastBlockerDialog(true);
            Singleton<ADsManager>.Instance.ShowRewardedVideo(WatchADCallback);
        }
        private void WatchADCallback(ADShowResult result)
        {
            if (result == ADShowResult.Finished)
            {
                // Only a fully watched ad grants the health pack, and the level loads at once.
                Singleton<LevelStartData>.Instance.hasHealthPack = true;
                LoadLevel();
            }
            else
            {
                if (result == ADShowResult.Skipped)
                {
                    // For skipped or failed ads, loading is deferred until the player closes the
                    // popup.
                    Singleton<DialogCanvas>.Instance.PopupTextDialog.Dialog.event_OnClose.AddListener(OnADFailedPopupDialogClose);
                    Singleton<DialogCanvas>.Instance.ShowPopupTextDialog("Health Pack", "AD was skipped");
                }
                else
                {
                    Singleton<DialogCanvas>.Instance.PopupTextDialog.Dialog.event_OnClose.AddListener(OnADFailedPopupDialogClose);
                    Singleton<DialogCanvas>.Instance.ShowPopupTextDialog("Health Pack", "AD failed to load");
                }
            }

            Singleton<DialogCanvas>.Instance.ShowRaycastBlockerDialog(false);
        }
        void OnADFailedPopupDialogClose()
        {
            LoadLevel();
        }
        public void ClickNextButton()
        {
            LoadLevel();
        }
        public void LoadLevel()
        {
            _preloadPanel.SetActive(false);
            _loadingPanel.SetActive(true);

            // Guards against starting a second load if this method is reached twice, for example
            // from the ad popup and the Next button.
            if(_loadingCoroutine == null)
                _loadingCoroutine = StartCoroutine(LoadLevelCoroutine());
        }

        IEnumerator LoadLevelCoroutine()
        {
            // Waits one frame so the switch from the preload panel to the loading panel is drawn
            // before loading begins.
            yield return null;

            AsyncOperation op = SceneManager.LoadSceneAsync(Singleton<SavegameManager>.Instance.userData.missionSelectionData.ActiveEnvironementData.ActiveLevel.sceneName);
            while(!op.isDone)
            {
                // The main scene fills the first half of the bar; AsyncOperation.progress stops at
                // 0.9 until activation, so this part reaches about 0.45 before jumping.
                _loadingBar.fillAmount = op.progress * 0.5f;

                yield return null;
            }

            _adProcessed = true;
            string scene2 = Singleton<SavegameManager>.Instance.userData.missionSelectionData.ActiveEnvironementData.ActiveLevel.sceneName2;
            if (!string.IsNullOrEmpty(scene2))
            {
                if(Singleton<ExtraBuildSettings>.Instance.showLoadingAD)
                {
                    _adProcessed = false;
                    // The ad plays while the second scene loads; any result, finished or not,
                    // clears the flag, since the result is ignored.
                    Singleton<ADsManager>.Instance.ShowRewardedVideo((ADShowResult result) => { _adProcessed = true; });
                }


                op = SceneManager.LoadSceneAsync(scene2, LoadSceneMode.Additive);
                while (!op.isDone)
                {
                    // The second scene fills the second half: progress 0.6 shows 0.5 + 0.3 = 0.8.
                    _loadingBar.fillAmount = 0.5f + op.progress * 0.5f;
                    yield return null;
                }
            }

            _loadingBar.fillAmount = 1;
            // Real-time waits keep working even if the loaded scene has changed Time.timeScale.
            yield return new WaitForSecondsRealtime(1.0f);

            while(!_adProcessed)
            {
                yield return null;
            }
            yield return new WaitForSecondsRealtime(1.0f);

            // Destroying the persistent object removes the loading screen once loading and any ad
            // are done.
            Destroy(gameObject);
        }
    }
}
