/*
 * Routes player input to the MobileController. Touch UI calls the public Provide, Crouch, Sprint
 * and CamChange methods directly; in Joystick mode Update reads keyboard and gamepad input and
 * calls the same methods. K or gamepad button 2 switches mode, and the on-screen axes panels show
 * only in Touch mode. Each frame the controller's forward turns toward the camera controller's
 * horizontal forward. The Input properties hold the last values given.
 */
using DortaTix;
using UnityEngine;
using CoverShooter;
using Zenject;

namespace CommandoX
{
    [AddComponentMenu ("CommandoX/General/Input Controller")]
    public class InputController : Singleton<InputController>
    {
        public enum InputType
        {
            Touch,
            Joystick
        }

        /// <summary>
        /// Set in the inspector, or replaced when Zenject calls Constrct.
        /// </summary>
        [SerializeField]
        MobileController _mobileController;
        [SerializeField]
        GameObject _movementAxesPanel;
        [SerializeField]
        GameObject _aimAxesPanel;
        [SerializeField]
        GameObject _runningHUDRaycastBlocker;
        [Inject]
        CameraManager _cameraManager;
        [Inject(Id = 3)]
        Transform _cameraControllerTransform;

        /// <summary>
        /// Starts as Touch, the enum's first value, but the setter has not run, so the panels keep
        /// their scene state until the first switch.
        /// </summary>
        InputType _currentInputType;
        public Vector2 MovementInput { get; private set; }
        public Vector2 AimInput { get; private set; }
        public bool CrouchInput { get; private set; }
        public bool FireInput { get; private set; }
        public InputType CurrentInputType
        {
            get
            {
                return _currentInputType;
            }
            set
            {
                _currentInputType = value;
                if (value == InputType.Touch)
                {
                    _movementAxesPanel.SetActive(true);
                    _aimAxesPanel.SetActive(true);
                }
                else
                {
                    _movementAxesPanel.SetActive(false);
                    _aimAxesPanel.SetActive(false);
                }
            }
        }

        void Update()
        {
            // GetKeyDown is true only on the frame of the press, so holding the key does not
            // toggle repeatedly.
            if (Input.GetKeyDown(KeyCode.K) || Input.GetKeyDown(KeyCode.JoystickButton2))
            {
                if (CurrentInputType == InputType.Touch)
                {
                    CurrentInputType = InputType.Joystick;
                }
                else
                {
                    CurrentInputType = InputType.Touch;
                }
            }
            // The y part is dropped so forward stays horizontal. At 60 fps the Slerp factor is
            // about 1/6, so each frame covers about a sixth of the remaining turn.
            _mobileController.Forward = Vector3.Slerp(_mobileController.Forward, new Vector3(_cameraControllerTransform.forward.x, 0f, _cameraControllerTransform.forward.z).normalized, Time.deltaTime * 10);
            if (CurrentInputType == InputType.Joystick)
            {
                // Only in Joystick mode; in Touch mode the last values sent by the UI stay until
                // new calls replace them.
                ProvideMovementInput(new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")));
                // Fire follows the left mouse button.
                ProvideAimInput(new Vector2(Input.GetAxis("Horizontal2"), Input.GetAxis("Vertical2")), Input.GetMouseButton(0));
            }

            if (CurrentInputType == InputType.Joystick)
            {
                if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.JoystickButton4))
                    Sprint();
                if (Input.GetKeyDown(KeyCode.C) || Input.GetKeyDown(KeyCode.JoystickButton5))
                    Crouch();
                if (Input.GetKeyDown(KeyCode.V) || Input.GetKeyDown(KeyCode.JoystickButton0))
                    CamChange();
            }
        }

        [Inject]
        public void Constrct(MobileController mobileController)
        {
            _mobileController = mobileController;
        }

        public void EnableInput()
        {
            _runningHUDRaycastBlocker.SetActive(false);
        }

        public void DisableInput()
        {
            _runningHUDRaycastBlocker.SetActive(true);
        }

        public void ProvideMovementInput(Vector2 movement)
        {
            // Clamping keeps diagonal input to length 1; (1,1) becomes about (0.71,0.71). A
            // squared threshold of 0.01 means a dead zone of length 0.1.
            movement = Vector3.ClampMagnitude(movement, 1f);
            if (movement.sqrMagnitude > 0.01f)
            {
                _mobileController.HasMovement = true;
                // Movement is written only above the dead zone; below it only HasMovement is
                // cleared, so the old Movement stays stored.
                _mobileController.Movement = movement;
            }
            else
            {
                _mobileController.HasMovement = false;
            }
            // The clamped value is kept even inside the dead zone.
            MovementInput = movement;
        }

        public void ProvideAimInput(Vector2 aim, bool fire)
        {
            aim = Vector3.ClampMagnitude(aim, 1f);

            if (aim.sqrMagnitude > 0.01f)
            {
                // This method sets IsAllowedToFire to true but never clears it.
                _mobileController.IsAllowedToFire = true;
                _mobileController.HasAiming = true;
                _mobileController.Aiming = aim;
                _mobileController.Magnitude = aim.magnitude;
            }
            else
            {
                _mobileController.HasAiming = false;
            }
            // Fire is passed on even without aim input.
            _mobileController.Fire = fire;
            AimInput = aim;
            FireInput = fire;
        }

        /// <summary>
        /// Toggles crouch and returns the new state: true when now crouching.
        /// </summary>
        public bool Crouch()
        {
            if (!_mobileController.IsCrouching)
            {
                _mobileController.IsCrouching = true;
                AkSoundEngine.PostEvent("Player_Crouch", gameObject); CrouchInput = true;
                return true;
            }
            else
            {
                _mobileController.IsCrouching = false;
                AkSoundEngine.PostEvent("Reset_Player_Crouch", gameObject); CrouchInput = false;
                return false;
            }
        }
        public bool Sprint()
        {
            // Any speed other than Sprint switches to Sprint; returns true when now sprinting and
            // false after dropping to Run.
            if (_mobileController.Speed != CharacterSpeed.Sprint)
            {
                _mobileController.Speed = CharacterSpeed.Sprint;
                return true;
            }
            else
            {
                _mobileController.Speed = CharacterSpeed.Run;
                return false;
            }
        }

        public void ProvideSwipeInput(Vector2 position, Vector2 delta)
        {
            // Only the delta is used; position is ignored.
            _cameraManager.mouseDelta = delta;
        }

        public void ProvideLookInputHorizontal(float value)
        {
            _mobileController.LookInputHorizontal = value;
        }

        public void CamChange()
        {
            _cameraManager.SetCameraInstantly();
        }

        /// <summary>
        /// Clears movement and aim and releases fire; crouch and speed stay as they are.
        /// </summary>
        public void ResetInput()
        {
            ProvideMovementInput(Vector2.zero);
            ProvideAimInput(Vector2.zero, false);
        }
    }
}
