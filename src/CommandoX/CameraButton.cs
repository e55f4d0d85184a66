/*
 * A UI click handler that asks the injected InputController to change the camera, and does nothing
 * while that reference is missing.
 */
using UnityEngine;
using Zenject;

namespace CommandoX
{
    [AddComponentMenu ("CommandoX/GUI/Camera Button")]
    public class CameraButton : MonoBehaviour
    {
        [Inject]
        [SerializeField]
        InputController _inputController;

        public void Click()
        {
            if (_inputController)
            {
                _inputController.CamChange();
            }
        }
    }
}
