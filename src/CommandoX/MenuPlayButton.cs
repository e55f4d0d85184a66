/*
 * Play button that plays a sound and spawns the loading prefab. On a first run, detected by the
 * TutorialFirstRun preference still being 0, it selects environment 0, level 0 and presses itself
 * from Start.
 */
using UnityEngine;
using UnityEngine.UI;

using DortaTix;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/GUI/Menu Play Button")]
    [RequireComponent(typeof(Button))]
    public class MenuPlayButton : MonoBehaviour
    {
        [SerializeField]
        GameObject _loadingPrefab;

        void Start()
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install takes this path.
            if (PlayerPrefs.GetInt("TutorialFirstRun") == 0)
            {
                Singleton<SavegameManager>.Instance.userData.missionSelectionData.activeEnvironment = 0;
                Singleton<SavegameManager>.Instance.userData.missionSelectionData.ActiveEnvironementData.activeLevel = 0;

                Click();
            }
        }

        void StartBlaBla()
        {
            // Stores 1 so Start stops launching on its own, then points the selection at
            // environment 1, level 0.
            if (PlayerPrefs.GetInt("TutorialFirstRun") == 0)
            {
                PlayerPrefs.SetInt("TutorialFirstRun", 1);
                Singleton<SavegameManager>.Instance.userData.missionSelectionData.activeEnvironment = 1;
                Singleton<SavegameManager>.Instance.userData.missionSelectionData.ActiveEnvironementData.activeLevel = 0;
            }
        }

        public void Click()
        {
            AkSoundEngine.PostEvent("Play_PlayButton", gameObject);
            // The spawned loading prefab reads the active environment and level, so the selection
            // has to be set before this call.
            Instantiate(_loadingPrefab);
        }
    }
}
