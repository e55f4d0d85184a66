/*
 * Controls the in-game health pack button, which has three states. Filled heals to full for free,
 * Empty offers a rewarded ad that heals when it completes, and Unavailable follows use. The
 * starting state comes from LevelStartData, and a glow shows while health is under a set fraction
 * of maximum.
 */
using UnityEngine;
using DortaTix;
using CoverShooter;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/GUI/Health Pack")]
    public class HealthPack : MonoBehaviour
    {
        [SerializeField]
        private GameObject _emptyPackObject;
        [SerializeField]
        private GameObject _filledPackObject;
        [SerializeField]
        private GameObject _filledPackGlowObject;

        [SerializeField]
        private CharacterHealth _characterHealth;

        /// <summary>
        /// Changed only through SetStatus, which also swaps the visible empty and filled objects.
        /// </summary>
        private Status _currentStatus;

        /// <summary>
        /// Fraction of max health below which the glow shows; at 0.45 and a max of 200, the glow
        /// appears below 90 health.
        /// </summary>
        [Range(0, 1)]
        [SerializeField]
        private float _glowRatio = 0.45f;

        public enum Status
        {
            Unavailable = 0,
            Empty = 1,
            Filled = 2
        }

        [Zenject.Inject]
        public void Construct(CharacterHealth characterHealth)
        {
            _characterHealth = characterHealth;
        }

        // Use this for initialization
        void Awake()
        {
            //Load Status from memory
            if (Singleton<LevelStartData>.Instance.hasHealthPack)
                SetStatus(Status.Filled);
            else
                SetStatus(Status.Empty);
        }

        private void Update()
        {
            // The glow is toggled only when its state differs, and it stays off once the pack is
            // Unavailable.
            if (_currentStatus == Status.Empty || _currentStatus == Status.Filled)
            {
                if (_characterHealth.Health < _characterHealth.MaxHealth * _glowRatio)
                {
                    if (!_filledPackGlowObject.activeSelf)
                        _filledPackGlowObject.SetActive(true);
                }
                else
                {
                    if (_filledPackGlowObject.activeSelf)
                        _filledPackGlowObject.SetActive(false);
                }
            }
            else
                if (_filledPackGlowObject.activeSelf)
                _filledPackGlowObject.SetActive(false);
        }

        public void ClickButton()
        {
            if (_currentStatus == Status.Empty)
            {
                // The raycast blocker stays up while the ad plays; WatchADCallback lowers it for
                // every result.
                Singleton<DialogCanvas>.Instance.ShowRaycastBlockerDialog();
                Singleton<ADsManager>.Instance.ShowRewardedVideo(WatchADCallback);
            }
            else if (_currentStatus == Status.Filled)
            {
                _characterHealth.Health = _characterHealth.MaxHealth;
                SetStatus(Status.Unavailable);
            }
        }

        private void WatchADCallback(ADShowResult result)
        {
            // A finished ad heals fully and uses up the pack; a skipped or failed ad shows a
            // message and leaves the pack Empty so it can be tried again.
            if (result == ADShowResult.Finished)
            {
                _characterHealth.Health = _characterHealth.MaxHealth;
                SetStatus(Status.Unavailable);
            }
            else if (result == ADShowResult.Skipped)
            {
                Singleton<DialogCanvas>.Instance.ShowPopupTextDialog("Health Pack", "AD was skipped");
                SetStatus(Status.Empty);
            }
            else
            {
                Singleton<DialogCanvas>.Instance.ShowPopupTextDialog("Health Pack", "AD failed to load");
                SetStatus(Status.Empty);
            }

            Singleton<DialogCanvas>.Instance.ShowRaycastBlockerDialog(false);
        }

        public void SetStatus(Status status)
        {
            _currentStatus = status;
            // Unavailable hides both pack objects; Update handles the glow object separately.
            switch (status)
            {
                case Status.Unavailable:
                    _emptyPackObject.SetActive(false);
                    _filledPackObject.SetActive(false);
                    break;
                case Status.Empty:
                    _emptyPackObject.SetActive(true);
                    _filledPackObject.SetActive(false);
                    break;
                case Status.Filled:
                    _emptyPackObject.SetActive(false);
                    _filledPackObject.SetActive(true);
                    break;
            }
        }
    }
}
