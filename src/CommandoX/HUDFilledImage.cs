/*
 * Fill bar that follows a world-space target. Each frame it projects the target's position through
 * the given camera into screen coordinates, and it does nothing until both the camera and the
 * target are set. Callers set the fill fraction directly.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/GUI/HUDFilledImage")]
    public class HUDFilledImage : MonoBehaviour
    {
        [SerializeField]
        private Image _fillImage;

        [SerializeField]
        private Transform _targetTransform;

        [SerializeField]
        private Camera _targetCamera;

        void Update()
        {
            if (!_targetCamera || !_targetTransform)
                return;

            transform.position = _targetCamera.WorldToScreenPoint(_targetTransform.position);
        }

        public void SetTargetTransform(Transform transform)
        {
            _targetTransform = transform;
        }

        public void SetTargetCamera(Camera camera)
        {
            _targetCamera = camera;
        }

        public void SetFillAmount(float amount)
        {
            _fillImage.fillAmount = amount;
        }
    }
}
