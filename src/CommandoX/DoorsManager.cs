/*
 * A scene singleton that owns the single progress image shared by door triggers. The image is
 * hidden at Awake, shown and placed at the door with a 0 to 1 fill while a trigger counts down,
 * and hidden again when the trigger completes or the player leaves.
 */
using DortaTix;
using UnityEngine;
using Zenject;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/General/Door/Doors Manager")]
    public class DoorsManager : Singleton<DoorsManager>
    {
        [SerializeField]
        HUDFilledImage _hUDFilledImage;
        /// <summary>
        /// Bound through Zenject by id 3, the same id InputController uses for the camera
        /// controller transform.
        /// </summary>
        [Inject(Id = 3)]
        [SerializeField]
        Camera _targetCamera;

        protected override void Awake()
        {
            base.Awake();
            // The camera is set once here, because later calls change only the target and the
            // fill.
            _hUDFilledImage.SetTargetCamera(_targetCamera);
            _hUDFilledImage.gameObject.SetActive(false);
        }

        public void OnDoorTriggerStay(Transform door, float timeRatio)
        {
            if (!_hUDFilledImage.gameObject.activeSelf)
            {
                _hUDFilledImage.gameObject.SetActive(true);
            }

            // The target is reset on every call, so with several active triggers the image follows
            // whichever one reported last.
            _hUDFilledImage.SetTargetTransform(door);
            // Clamp01 turns the final negative ratio into 0 and keeps values above 1 at 1.
            _hUDFilledImage.SetFillAmount(Mathf.Clamp01(timeRatio));
        }

        public void OnDoorTriggerActionComplete()
        {
            if (_hUDFilledImage.gameObject.activeSelf)
            {
                _hUDFilledImage.gameObject.SetActive(false);
            }
        }
    }
}
