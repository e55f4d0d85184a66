/*
 * Prepares a demo run from the UI. StartDemo selects the last environment and that environment's
 * last level in the saved mission data, equips the two configured weapon ids, plays the button
 * sound and spawns the loading prefab.
 */
using DortaTix;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/ArmyDemo")]
    public class ArmyDemo : MonoBehaviour
    {
        public GameObject loadingPrefab;
        public int slot01ActiveWeapon = 0;
        public int slot02ActiveWeapon = 1;

        private void Awake()
        {
            // Runs on every Awake, so any value already stored under this key is overwritten with
            // 10.
            PlayerPrefs.SetInt("TutorialFirstRun", 10);
        }

        public void StartDemo()
        {
            // Zero-based last index: with 4 environments this stores 3.
            Singleton<SavegameManager>.Instance.userData.missionSelectionData.activeEnvironment = Singleton<SavegameManager>.Instance.userData.missionSelectionData.TotalEnvironements - 1;
            // Takes the last index of the levels array; an empty array would store -1.
            Singleton<SavegameManager>.Instance.userData.missionSelectionData.ActiveEnvironementData.activeLevel = Singleton<SavegameManager>.Instance.userData.missionSelectionData.ActiveEnvironementData.levels.Length - 1;
            WeaponSlots.slot1EquipedWeaponId = slot01ActiveWeapon;
            WeaponSlots.slot2EquipedWeaponId = slot02ActiveWeapon;
            AkSoundEngine.PostEvent("Play_PlayButton", gameObject);
            
            // Spawned only after all selections are stored.
            Instantiate(loadingPrefab);
        }
    }
}
