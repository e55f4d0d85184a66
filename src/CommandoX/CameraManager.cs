/*
 * Front end that forwards camera requests to the injected CameraController and pushes its own
 * mouseDelta into the controller every frame. SetCharacterCamera turns an integer id, such as one
 * from a UI button, into a character camera style. IsMovingVia exposes whether a cut-scene path is
 * currently running.
 */
using UnityEngine;
using System;
using Zenject;
using CommandoX;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/CameraManager")]
    public class CameraManager : MonoBehaviour
    {
        [Inject]
        private CameraController _cameraController;

        public Vector2 mouseDelta;

        public bool IsMovingVia
        {
            get { return _cameraController.IsMovingVia; }
        }

        void Update()
        {
            // The sign is flipped here before the controller smooths and applies the delta.
            _cameraController.mouseDelta = -mouseDelta;
        }

        public void SetCameraInstantly()
        {
            _cameraController.SetCameraInstantly();
        }

        public void SetUpdateCam(bool update)
        {
            _cameraController.SetUpdateCam(update);
        }

        /// <summary>
        /// Ids map 0 to Default, 1 to Follow, 2 to Follow2 and 3 to Follow3, which is not the
        /// enum's declared order; any other id does nothing. Every valid id snaps the field of
        /// view.
        /// </summary>
        public void SetCharacterCamera(int camId)
        {
            switch (camId)
            {
                case 0:
                    SetCameraToCharacter(true, CameraController.CharacterCameraType.Default);
                    break;
                case 1:
                    SetCameraToCharacter(true, CameraController.CharacterCameraType.Follow);
                    break;
                case 2:
                    SetCameraToCharacter(true, CameraController.CharacterCameraType.Follow2);
                    break;
                case 3:
                    SetCameraToCharacter(true, CameraController.CharacterCameraType.Follow3);
                    break;
            }
        }

        public void SetCameraToCharacter(bool resetFOV, CameraController.CharacterCameraType characterCameraType = CameraController.CharacterCameraType.Default)
        {
            _cameraController.SetCameraToCharacter(resetFOV, characterCameraType);
        }

        public void SetCameraLookAt(Vector3 lookAtPos, float targetFOV = 50f, float lookAtSpeed = 1)
        {
            _cameraController.SetCameraLookAt(lookAtPos, targetFOV, lookAtSpeed);
        }

        public void SetCameraToPos(Vector3 pos, Quaternion rotation)
        {
            _cameraController.SetCameraToPos(pos, rotation);
        }

        public void MoveCameraVia(CutSceneNode[] cutSceneNodes, bool endAtCharacter, Action onComplete = null)
        {
            _cameraController.MoveCameraVia(cutSceneNodes, endAtCharacter, onComplete);
        }
    }
}
