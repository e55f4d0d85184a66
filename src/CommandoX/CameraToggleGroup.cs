/*
 * Switches the character camera from a UI toggle group. The first toggle selects camera id 0 and
 * the second selects id 2, both through the injected CameraManager.
 */
using UnityEngine;
using UnityEngine.UI;
using CoverShooter;
using Zenject;

namespace CommandoX
{
    [AddComponentMenu ("CommandoX/CameraTestButton")]
    public class CameraToggleGroup : MonoBehaviour
    {
        [Inject]
        public CameraManager cameraManager;
        [SerializeField]
        Toggle[] _toggles;

        public void OnToggleChange()
        {
            // The first toggle wins if both are on; if neither is on, the camera is left
            // unchanged.
            if (_toggles[0].isOn)
            {
                SetActiveCamera(0);
            }
            else if (_toggles[1].isOn)
            {
                SetActiveCamera(2);
            }
        }

        public void SetActiveCamera(int camId)
        {
            cameraManager.SetCharacterCamera(camId);
        }
    }
}
