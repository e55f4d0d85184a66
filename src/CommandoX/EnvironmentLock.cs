using UnityEngine;
using DortaTix;
using UnityEngine.UI;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/EnvironmentLock")]
    public class EnvironmentLock : MonoBehaviour
    {
        public GameObject lockPanel;
        public GameObject comingSoonPanel;
        public Image comingSoonImage;

        /// <summary>
        /// Sets the lock status of the selection level and disables/enables appropriate panel.
        /// </summary>
        /// <param name="lockStatus">Lock status. 0 for coming soon, 1 for locked, 2 for unlocked.</param>
        /// <param name="comingSoonSprite">Sprite to be displayed if coming soon locked is enabled.</param>
        public void SetLockStatus(LockStatus lockStatus, Sprite comingSoonSprite = null)
        {
            // Unlocked hides both panels. A value outside the enum leaves the panels unchanged.
            switch(lockStatus)
            {
                case LockStatus.ComingSoon:
                    lockPanel.SetActive(false);
                    comingSoonPanel.SetActive(true);
                    // When no sprite is passed, this is null and clears the image.
                    comingSoonImage.sprite = comingSoonSprite;
                    break;

                case LockStatus.Locked:
                    lockPanel.SetActive(true);
                    comingSoonPanel.SetActive(false);
                    break;

                case LockStatus.Unlocked:
                    lockPanel.SetActive(false);
                    comingSoonPanel.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Selection level lock status.
        /// </summary>
        public enum LockStatus
        {
            /// <summary>
            /// The numbers match the 0/1/2 codes in the SetLockStatus documentation.
            /// </summary>
            ComingSoon = 0,
            Locked = 1,
            Unlocked = 2
        }
    }
}
