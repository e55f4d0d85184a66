/*
 * UI hook that forwards a clicked camera id to the injected CameraManager, which maps ids 0 to 3
 * to character camera styles.
 */
using UnityEngine;
using Zenject;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/CameraTestButton")]
    public class CameraTestButton : MonoBehaviour
    {
        [Inject]
        public CameraManager cameraManager;


        public void Click(int camId)
        {
            cameraManager.SetCharacterCamera(camId);
        }
    }
}
