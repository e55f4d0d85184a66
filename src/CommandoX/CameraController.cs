/*
 * Drives the attached camera on each physics step in one of three modes: following a character
 * target, turning toward a point, or holding still while a coroutine moves it along cut-scene
 * nodes. The public Set methods only switch the mode and its targets. FixedUpdate measures the
 * target's motion, then UpdateCam dispatches to the routine for the current mode and eases the
 * field of view toward _targetFOV afterward. Character mode has four styles that place the camera
 * behind or above a point over the target. Key 1 toggles a free camera driven by the
 * SpaceNavigator driver's input, and key 2 cycles the character styles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using CommandoX;
using CoverShooter;
using DortaTix;
using Zenject;

namespace CommandoX
{
	[AddComponentMenu("CommandoX/Camera/Controller")]
	[RequireComponent(typeof(Camera))]
	public class CameraController : MonoBehaviour
	{
	    public enum CameraType
	    {
	        Character,
	        LookAt,
	        MoveTo
	    }

	    /// <summary>
	    /// Update's key 2 steps through these by their underlying values, so the declared order is
	    /// the cycling order: Default, Follow2, Follow3, Follow, then back to Default.
	    /// </summary>
	    public enum CharacterCameraType
	    {
	        Default,
	        Follow2,
	        Follow3,
	        Follow
	    }

	    private const int _ignoreRaycastLayerInt = 2;
	    /// <summary>
	    /// Injected with id 5. Awake passes it to the TargetTransform setter, which reads its layer
	    /// and colliders, so it has to be bound by the time Awake runs.
	    /// </summary>
	    [Inject(Id = 5)]
	    private Transform _characterTarget;
	    [Inject] private MobileController _mobileController;
	    private CameraType _cameraType;
	    
	    /// <summary>
	    /// SetCameraToCharacter overwrites _characterHeight, _camOffset and _camDistance, and Start
	    /// calls it, so inspector values for these are replaced once play begins.
	    /// </summary>
	    [SerializeField] 
	    private float _characterHeight = 3f;
	    [SerializeField]
	    private Vector3 _camOffset = new Vector3(0f, 4f, -2.85f);
	    [SerializeField]
	    private float _camDistance = 8.9f;
	    /// <summary>
	    /// Start overwrites this with 1.
	    /// </summary>
	    [SerializeField]
	    private float _frontLookDistance = 2f;
	    [SerializeField]
	    private LayerMask _hitLayer = ~0;
	    private Camera _camera;
	    private Vector3 _targetPos;
	    /// <summary>
	    /// Field of view that UpdateFOV eases the camera toward on each step; it is set by the
	    /// character styles, SetCameraLookAt and the cut-scene coroutine.
	    /// </summary>
	    private float _targetFOV = 50f;
	    private float _lookAtSpeed = 2f;
	    /// <summary>
	    /// Unit direction from the look point to the camera. The Target variant points behind the
	    /// target's flattened facing, and the Cam variant points behind the camera's own flattened
	    /// heading.
	    /// </summary>
	    private Vector3 _backwardDirection;
	    private Vector3 _backwardDirectionTarget;
	    private Vector3 _backwardDirectionCam;

	    private Vector3 _targetForward;
	    private Vector3 _currentTargetForward;

	    /// <summary>
	    /// Set by SetCameraInstantly. UpdateCamCharacter clears it once the view lines up with the
	    /// target direction or the mobile controller reports movement.
	    /// </summary>
	    private bool _settingInstantCamera;

	    [Range(0.01f, 5f)]
	    [SerializeField]
	    private float _freeCamSensitivity = 1f;

	    /// <summary>
	    /// Toggled by key 1. While it is set, FixedUpdate drives the camera from the SpaceNavigator
	    /// input instead of calling UpdateCam.
	    /// </summary>
	    private bool _free3DCam;
	    private Vector3 _freeCamTranslation;
	    [SerializeField] 
	    private Vector3 _rotationWeight = Vector3.one;
	    private Vector3 _freeCamEulerAngles;
	    /// <summary>
	    /// When false, FixedUpdate still tracks the target's velocity but leaves the camera pose
	    /// and field of view alone.
	    /// </summary>
	    [SerializeField] private bool _updateCam;

	    private Vector3 _previousTargetPos;
	    /// <summary>
	    /// Raw displacement of the target per physics step, not per second; its smoothed value is
	    /// read only by UpdateCamCharacter.
	    /// </summary>
	    private Vector3 _targetVelocity;
	    private Vector3 _targetVelocityLerped;
	    private float _velocityBackDirectionFactor;

        /// <summary>
        /// Non-null from MoveCameraVia until the path coroutine finishes; IsMovingVia reports this.
        /// </summary>
        private Coroutine _moveViaCoroutine;
        private CharacterCameraType _characterCameraType;

        /// <summary>
        /// A separate scene object created in Awake that the top-down style uses as a rotating
        /// pivot around the target.
        /// </summary>
        private Transform _controllerTransform;
        private Transform _mainCameraTransform;

        public float minAngleCos = 0.5f;
        public float maxAngleCos = -0.866f;

        /// <summary>
        /// CameraManager writes this every frame with its own delta negated; RotateCam and
        /// UpdateCamCharacter smooth it into _mouseDelta.
        /// </summary>
        public Vector2 mouseDelta = new Vector2();

        private Transform _targetTransform;
        private float _targetCamDistance;
        private Collider[] _targetCollders;
        private int _targetLayer;
        private RaycastHit _hitInfo;

        /// <summary>
        /// Look point above the target, rewritten by each character style before use.
        /// </summary>
        private Vector3 _targetPosUpper;

        /// <summary>
        /// Last camera-to-pivot distance, which the top-down style eases from on the next step.
        /// </summary>
        private float _previousCamDistance;
        private float _rotationTimer;
        private Vector2 _mouseDelta;
        private float _shakeTime;

        private readonly List<GameObject> _colliderGameObjects = new List<GameObject>(16);

        /// <summary>
        /// Setting the target caches its layer and collects the GameObjects of its non-trigger
        /// child colliders. Each GameObject is listed once even when it carries several colliders;
        /// the inner scan marks a repeat by setting the flag to 100.
        /// </summary>
        private Transform TargetTransform
        {
            get { return _targetTransform; }
            set
            {
                _targetTransform = value;
                _targetLayer = _targetTransform.gameObject.layer;
                _targetCollders = _targetTransform.GetComponentsInChildren<Collider>();
                _colliderGameObjects.Clear();
                int repeating = 0;
                for (int i = 0; i < _targetCollders.Length; i++)
                {
                    if (_targetCollders[i].isTrigger)
                    {
                        continue;
                    }

                    repeating = 0;
                    for (int j = 0; j < _colliderGameObjects.Count; j++)
                    {
                        if (_targetCollders[i].gameObject == _colliderGameObjects[j])
                        {
                            repeating = 100;
                        }
                    }

                    if (repeating != 100)
                    {
                        _colliderGameObjects.Add(_targetCollders[i].gameObject);
                    }
                }
            }
        }

        public bool IsMovingVia
        {
            get { return !ReferenceEquals(_moveViaCoroutine, null); }
        }

        void Awake()
		{
			_mainCameraTransform = transform;
            // The pivot is a new root object, so its rotation does not depend on the camera's.
            _controllerTransform = new GameObject("CameraController").transform;
            TargetTransform = _characterTarget;
        }

        void Start()
		{
			// _camera has to be assigned before SetCameraToCharacter below, which writes its field
			// of view when resetFOV is true.
			_camera = GetComponent<Camera>();
			// With this seed, the first FixedUpdate measures displacement from the camera rather
			// than from the target's last position.
			_previousTargetPos = transform.position;
            _frontLookDistance = 1f;
            _updateCam = true;
            // Play always starts in the Default style with the field of view snapped to 50.
            SetCameraToCharacter(true, CharacterCameraType.Default);
        }

        void Update()
	    {
	        if (Input.GetKeyDown(KeyCode.Alpha1))
	        {
	            _free3DCam = !_free3DCam;
                // Zeroes all input axes for this frame, so input read right after the toggle
                // starts from rest.
                Input.ResetInputAxes();
            }

	        if (Input.GetKeyDown(KeyCode.Alpha2))
	        {
                // Follow is the last enum value, so it wraps to Default; any other style advances
                // to the next value.
                if (_characterCameraType == CharacterCameraType.Follow)
                    SetCameraToCharacter(true, CharacterCameraType.Default);
                else
                    SetCameraToCharacter(true, _characterCameraType + 1);
	        }
	    }

        void FixedUpdate()
		{
			_targetVelocity = _targetTransform.position - _previousTargetPos;
			// The smoothing factor is fixedDeltaTime, for example 0.02 with a 50 Hz step, so the
			// smoothed velocity moves 2% of the way to the raw value on each step.
			_targetVelocityLerped = Vector3.Lerp(_targetVelocityLerped, _targetVelocity, Time.fixedDeltaTime * 1f);
			_previousTargetPos = _targetTransform.position;

			if (_updateCam)
			{
				if (!_free3DCam)
				{
					UpdateCam();
				}
				else
				{
					// The smoothing factor is 50 * fixedDeltaTime * sensitivity, which is 1 with a
					// 0.02 s step and sensitivity 1, so the input is copied outright. Lerp clamps
					// the factor, so higher sensitivities also copy it. UpdateCam is skipped on
					// this path, so the field of view is not eased here.
					_freeCamTranslation = Vector3.Lerp(_freeCamTranslation, SpaceNavigatorDriver.SpaceNavigator.Translation,
						Time.fixedDeltaTime * 50f * _freeCamSensitivity);
					transform.Translate(_freeCamTranslation, Space.Self);

					var eulerAngles = SpaceNavigatorDriver.SpaceNavigator.Rotation.eulerAngles;
					_freeCamEulerAngles = Vector3.Slerp(_freeCamEulerAngles,
						new Vector3(eulerAngles.x * _rotationWeight.x, eulerAngles.y * _rotationWeight.y,
							eulerAngles.z * _rotationWeight.z), Time.fixedDeltaTime * 50f * _freeCamSensitivity);

					transform.Rotate(_freeCamEulerAngles, Space.Self);
				}
			}
		}

	    /// <summary>
	    /// Only UpdateCamCharacter reads this flag, so it has an effect only in the Default style.
	    /// </summary>
	    public void SetCameraInstantly()
	    {
            _settingInstantCamera = true;
        }

	    public void SetUpdateCam(bool update)
		{
			_updateCam = update;
		}

        /// <summary>
        /// Resets the target to the injected character and applies the style's offset, distance and
        /// field of view. Height is twice the target's local Y scale, for example 2 at scale 1.
        /// Follow3 also tilts the pivot to 45 degrees of pitch and keeps its yaw. With resetFOV
        /// false, the field of view eases to the new value through UpdateFOV instead of snapping.
        /// </summary>
        public void SetCameraToCharacter(bool resetFOV, CharacterCameraType characterCameraType = CharacterCameraType.Default)
        {
            TargetTransform = _characterTarget;
            _characterHeight = 2f * _characterTarget.localScale.y;
            _characterCameraType = characterCameraType;
            switch (_characterCameraType)
            {
                case CharacterCameraType.Follow:
                    _camOffset = new Vector3(0, 2.3f, -2.8f);
                    _camDistance = 10f;
                    _targetFOV = 50f;
                    break;
                case CharacterCameraType.Follow2:
                    _camOffset = new Vector3(0, 2.3f, -2.8f);
                    _camDistance = 10f;
                    _targetFOV = 50f;
                    break;
                case CharacterCameraType.Follow3:
                    _camOffset = new Vector3(0, 1f, -12f);
                    _camDistance = 10f;
                    _targetFOV = 50f;
                    _controllerTransform.localEulerAngles = new Vector3(45f, _controllerTransform.localEulerAngles.y, _controllerTransform.localEulerAngles.z);
                    break;
                default:
                    _camOffset = new Vector3(0, 2.3f, -2.8f);
                    _camDistance = 10f;
                    _targetFOV = 50f;
                    break;
            }

            if (resetFOV)
            {
                _camera.fieldOfView = _targetFOV;
            }

            _cameraType = CameraType.Character;
        }

        /// <summary>
        /// In this mode only the view turns toward lookAtPos; the camera's position is not changed.
        /// </summary>
        public void SetCameraLookAt(Vector3 lookAtPos, float targetFOV = 50f, float lookAtSpeed = 1f)
        {
            _targetPos = lookAtPos;
            _targetFOV = targetFOV;
            _lookAtSpeed = lookAtSpeed;
            _cameraType = CameraType.LookAt;
        }

        /// <summary>
        /// MoveTo has no per-step routine in UpdateCam, so this pose holds until another mode is
        /// chosen; only the field of view keeps easing.
        /// </summary>
        public void SetCameraToPos(Vector3 pos, Quaternion rotation)
        {
            transform.position = pos;
            transform.rotation = rotation;
            _cameraType = CameraType.MoveTo;
        }

        /// <summary>
        /// Any path already running is stopped first, and its onComplete is not called.
        /// </summary>
        public void MoveCameraVia(CutSceneNode[] cutSceneNodes, bool endAtCharacter, Action onComplete = null)
        {
            if (_moveViaCoroutine != null)
            {
                StopCoroutine(_moveViaCoroutine);
            }
            _moveViaCoroutine = StartCoroutine(MoveViaCoroutine(cutSceneNodes, endAtCharacter, onComplete));
        }

        private void UpdateCam()
		{
            if (_cameraType == CameraType.Character)
            {
                switch (_characterCameraType)
                {
                    case CharacterCameraType.Follow:
                        UpdateCamFollow();
                        break;
                    case CharacterCameraType.Follow2:
                        UpdateCamFollow2();
                        break;
                    case CharacterCameraType.Follow3:
                        UpdateCamTPSTopDown();
                        break;
                    default:
                        UpdateCamCharacter();
                        break;
                }
            }
            else if(_cameraType == CameraType.LookAt)
            {
                UpdateCamLookAt();
            }
            else if(_cameraType == CameraType.MoveTo)
            {

            }

		    // This runs in every mode, MoveTo included, so field-of-view targets set by the
		    // cut-scene coroutine take effect here.
		    UpdateFOV();
		}

	    /// <summary>
	    /// Smooths the delta at 20 * unscaledDeltaTime per call. Past a 0.02 dead zone, it yaws the
	    /// pivot about world up by 3 degrees per unit of delta, scaled by timeScale so rotation
	    /// stops while the game is paused. The vertical delta can pitch the pivot, subject to the
	    /// test against minAngleCos and maxAngleCos.
	    /// </summary>
	    private void RotateCam(Vector2 mouseDelta)
	    {
	        _mouseDelta = Vector2.Lerp(_mouseDelta, mouseDelta, Time.unscaledDeltaTime * 20f);
	        if (Mathf.Abs(_mouseDelta.x) > 0.02f || Mathf.Abs(_mouseDelta.y) > 0.02f)
	        {
	            _rotationTimer = 3f;
	            _controllerTransform.Rotate(Vector3.up * _mouseDelta.x * 3f * Time.timeScale, Space.World);

                var dot = Vector3.Dot(Vector3.up, _controllerTransform.forward);
	            if ((dot > minAngleCos && dot < maxAngleCos) || (dot < minAngleCos && _mouseDelta.y > 0f) || (dot > maxAngleCos && _mouseDelta.y < 0f))
	            {
                    _controllerTransform.Rotate(-Vector3.right * _mouseDelta.y * 3f * Time.timeScale, Space.Self);
                }
	        }
	        else if (_rotationTimer > 0f)
	        {
	            _rotationTimer -= Time.deltaTime;
	        }
        }

	    private Vector3 __camLocalDirection;
	    private Vector3 __backDirnTemp;
		private void UpdateCamTPS()
	    {
            _targetPosUpper = _targetTransform.position + Vector3.up * _characterHeight * 0.95f;

            _backwardDirection = -_controllerTransform.forward;
	        _controllerTransform.position = _targetPosUpper;
	        _controllerTransform.rotation = Quaternion.LookRotation(-_backwardDirection);

            RotateCam(mouseDelta);

            __camLocalDirection = _controllerTransform.TransformDirection(_camOffset).normalized;

            for (int i = 0; i < _colliderGameObjects.Count; i++)
            {
                _colliderGameObjects[i].layer = _ignoreRaycastLayerInt;
            }

            if (Physics.SphereCast(_targetPosUpper, 0.25f, __camLocalDirection, out _hitInfo, _camDistance, _hitLayer))
             {
                 _mainCameraTransform.position = _hitInfo.point + _hitInfo.normal * 0.25f;
             }
             else
            { 
                _mainCameraTransform.position = _targetPosUpper + __camLocalDirection * Mathf.LerpUnclamped(_previousCamDistance, _camDistance, Time.deltaTime * 10f);
            }

            for (int i = 0; i < _colliderGameObjects.Count; i++)
            {
                _colliderGameObjects[i].layer = _targetLayer;
            }

            _mainCameraTransform.rotation = _controllerTransform.rotation;

            _previousCamDistance = (_mainCameraTransform.position - _controllerTransform.position).magnitude;
        }

        /// <summary>
        /// Places the pivot 0.95 of the character height above the target and rebuilds its rotation
        /// from its forward vector with world up, which drops any roll. The camera sits along the
        /// pivot-space offset direction, at a distance eased toward _camDistance by 10 *
        /// fixedDeltaTime per step: starting from 0 with a 0.02 s step it goes 2, 3.6, 4.88 and on
        /// toward 10.
        /// </summary>
        private void UpdateCamTPSTopDown()
        {
            _targetPosUpper = _targetTransform.position + Vector3.up * _characterHeight * 0.95f;

            _backwardDirection = -_controllerTransform.forward;
            _controllerTransform.position = _targetPosUpper;
            _controllerTransform.rotation = Quaternion.LookRotation(-_backwardDirection);

            // Only the horizontal delta is passed in, so mouse movement mainly yaws the pivot
            // around the target and the pitch set by SetCameraToCharacter is kept.
            RotateCam(new Vector2(mouseDelta.x, 0f));

            __camLocalDirection = _controllerTransform.TransformDirection(_camOffset).normalized;
            _mainCameraTransform.position = _targetPosUpper + __camLocalDirection * Mathf.LerpUnclamped(_previousCamDistance, _camDistance, Time.fixedDeltaTime * 10f);
            _mainCameraTransform.rotation = _controllerTransform.rotation;

            // The direction has unit length, so this equals the eased distance just used and
            // carries the easing into the next step.
            _previousCamDistance = (_mainCameraTransform.position - _controllerTransform.position).magnitude;
        }

		/// <summary>
		/// Keeps the camera's own horizontal heading and builds the offset direction from it, so
		/// the camera trails the target without swinging behind the target's facing. With offset
		/// (0, 2.3, -2.8) and a level camera, the direction normalizes to about (0, 0.635, -0.773),
		/// which puts the goal 6.35 up and 7.73 back at distance 10. Position eases by 3 *
		/// fixedDeltaTime and the view by 5 * fixedDeltaTime per step.
		/// </summary>
		private void UpdateCamFollow()
		{
            _targetPosUpper = _targetTransform.position + Vector3.up * (_characterHeight);
			
			_backwardDirection = (Vector3.up * _camOffset.y + new Vector3(transform.forward.x, 0f, transform.forward.z) * _camOffset.z).normalized;
			_targetPos = _targetPosUpper + _backwardDirection * _camDistance;
			
			transform.position = Vector3.Lerp(transform.position, _targetPos, Time.fixedDeltaTime * 3f);
			transform.forward = Vector3.Lerp(transform.forward, (_targetPosUpper - transform.position), Time.fixedDeltaTime * 5f);
		}

		/// <summary>
		/// Like Follow, but the offset is built behind the target's facing, so the camera swings
		/// round to stay behind the target. The look point is also pushed _frontLookDistance ahead
		/// along a slowly smoothed, flattened target forward.
		/// </summary>
		private void UpdateCamFollow2()
		{
		    _targetForward = _targetTransform.forward;
            _targetForward.y = 0;
            _targetForward.Normalize();
		    _currentTargetForward = Vector3.Lerp(_currentTargetForward, _targetForward, Time.fixedDeltaTime * 1f);
            _targetPosUpper = _targetTransform.position + Vector3.up * (_characterHeight) + _currentTargetForward * _frontLookDistance;
			
			_backwardDirection = (Vector3.up * _camOffset.y + new Vector3(_targetTransform.forward.x, 0f, _targetTransform.forward.z) * _camOffset.z).normalized;
			_targetPos = _targetPosUpper + _backwardDirection * _camDistance;
			
			transform.position = Vector3.Lerp(transform.position, _targetPos,  Time.fixedDeltaTime * 3f);
			transform.forward = Vector3.Lerp(transform.forward, (_targetPosUpper - transform.position), Time.fixedDeltaTime * 5f);
		}

		/// <summary>
		/// Default style. It blends a direction behind the target's facing with one behind the
		/// camera's current heading, weighted by the target's speed, so a still target lets the
		/// camera keep its angle while a moving one pulls it behind. The camera moves toward the
		/// goal by Slerp at 3 * fixedDeltaTime and is then aimed straight at the look point, since
		/// the Lerp factor is 1.
		/// </summary>
		private void UpdateCamCharacter()
		{		    
		    _targetForward = _targetTransform.forward;
		    _targetForward.y = 0;
		    // A target facing straight up flattens to a zero vector, which Normalize leaves at
		    // zero, and the look-ahead offset drops out.
		    _targetForward.Normalize();
		    _currentTargetForward = Vector3.Lerp(_currentTargetForward, _targetForward, Time.fixedDeltaTime * 1f);
			_targetPosUpper = _targetTransform.position + Vector3.up * (_characterHeight) + _currentTargetForward * _frontLookDistance;
            
		    _backwardDirectionTarget = (Vector3.up * _camOffset.y + _targetForward * _camOffset.z).normalized;
			_backwardDirectionCam = (Vector3.up * _camOffset.y + new Vector3(transform.forward.x, 0f, transform.forward.z).normalized * _camOffset.z).normalized;
			
			// Instant mode snaps the direction to behind the target and holds it there until the
			// view is within about 2.6 degrees of it (dot above 0.999) or
			// _mobileController.HasMovement is true.
			if (_settingInstantCamera)
			{
			    _backwardDirection = _backwardDirectionTarget;

                if (Vector3.Dot(_backwardDirection, -transform.forward) > 0.999f || _mobileController.HasMovement)
			    {
			        _settingInstantCamera = false;
                }
			}
			else
            {
                // The weight of the target-facing direction grows with squared speed per step. A
                // displacement of 0.1 per step gives 0.01 * 30 = 0.3, and about 0.183 or more
                // saturates the weight at 1.
                _velocityBackDirectionFactor = Mathf.Clamp01(_targetVelocityLerped.sqrMagnitude * 30f);
                _backwardDirection = (_backwardDirectionTarget * _velocityBackDirectionFactor + _backwardDirectionCam * (1f - _velocityBackDirectionFactor)).normalized;
            }

            _targetPos = _targetPosUpper + _backwardDirection * _camDistance;
			
			transform.position = Vector3.Slerp(transform.position, _targetPos , Time.fixedDeltaTime * 3f);
			transform.forward = Vector3.Lerp(transform.forward, (_targetPosUpper - transform.position), 1f);

			// Orbit input: a smoothed horizontal delta past 0.02 rotates both position and view
			// about the look point by 3 degrees per unit. The next step rebuilds the
			// camera-heading direction from this new view, so the orbit stays in place while the
			// target stands still.
			_mouseDelta = Vector2.Lerp(_mouseDelta, mouseDelta, Time.unscaledDeltaTime * 20f);
			if (Mathf.Abs(_mouseDelta.x) > 0.02f)
			{
				_rotationTimer = 3f;
				transform.RotateAround(_targetPosUpper, Vector3.up, _mouseDelta.x * 3f * Time.timeScale);
			}
			else if (_rotationTimer > 0f)
			{
				_rotationTimer -= Time.deltaTime;
			}
		}

		/// <summary>
		/// Turns the view toward _targetPos by 0.1 * fixedDeltaTime * speed per step, which is
		/// 0.002 with a 0.02 s step and speed 1, a time constant of roughly 10 seconds.
		/// </summary>
		private void UpdateCamLookAt()
		{
			transform.forward = Vector3.Lerp(transform.forward, (_targetPos - transform.position), Time.fixedDeltaTime * 0.1f * _lookAtSpeed);
		}

		/// <summary>
		/// Called from FixedUpdate, where Time.deltaTime returns the fixed step, so with a 0.02 s
		/// step the field of view closes 3% of the remaining gap per step.
		/// </summary>
		private void UpdateFOV()
		{
			_camera.fieldOfView = Mathf.Lerp(_camera.fieldOfView, _targetFOV, Time.deltaTime * 1.5f);
		}

		/// <summary>
		/// Switches to MoveTo and can append a generated node at the Default-style resting pose. It
		/// then snaps the camera to the first node, waits while a loading screen is up, and eases
		/// position, forward and field of view along each consecutive pair of nodes.
		/// </summary>
		private IEnumerator MoveViaCoroutine(CutSceneNode[] cutSceneNodes, bool endAtCharacter = true, Action onComplete = null)
		{
		    _cameraType = CameraType.MoveTo;
            if (endAtCharacter)
            {
                // The caller's nodes are copied into a longer array, so the array passed in is not
                // modified.
                var givenNodes = cutSceneNodes;
                cutSceneNodes = new CutSceneNode[givenNodes.Length + 1];

                for (var i = 0; i < givenNodes.Length; i++)
                {
                    cutSceneNodes[i] = givenNodes[i];
                }

                var lastNodeObject = new GameObject("CamMoveViaLastNode");
                var cutSceneNode = lastNodeObject.AddComponent<CutSceneNode>();

                // The rest pose is computed as UpdateCamCharacter would compute it from the
                // camera's current heading, without speed blending. The helper node keeps the
                // CutSceneNode default field of view of 50, which becomes the path's final target.
                _targetForward = _targetTransform.forward;
                _targetForward.y = 0;
                _targetForward.Normalize();
                _currentTargetForward = _targetForward;
                _targetPosUpper = _targetTransform.position + Vector3.up * (_characterHeight) + _currentTargetForward * _frontLookDistance;
                _backwardDirectionCam = (Vector3.up * _camOffset.y + new Vector3(transform.forward.x, 0f, transform.forward.z).normalized * _camOffset.z).normalized;
                _backwardDirection = _backwardDirectionCam;
                _targetPos = _targetPosUpper + _backwardDirection * _camDistance;

                lastNodeObject.transform.position = _targetPos;
                // A Lerp factor of 1 simply aims the helper node at the look point.
                lastNodeObject.transform.forward = Vector3.Lerp(lastNodeObject.transform.forward, (_targetPosUpper - lastNodeObject.transform.position), 1f);

                cutSceneNodes[cutSceneNodes.Length - 1] = cutSceneNode;
            }

            // Each node's easing delegates are resolved from its serialized ease types before any
            // of them is called below.
            for (int i = 0; i < cutSceneNodes.Length; i++)
		    {
		        cutSceneNodes[i].UpdateEaseFunction();
		    }

            // An empty array skips both the snap and the segment loop, so onComplete runs right
            // after the loading wait.
            if (cutSceneNodes.Length >= 1)
            {
                transform.position = cutSceneNodes[0].transform.position;
                transform.eulerAngles = cutSceneNodes[0].transform.eulerAngles;
            }

            int currentNode = 0;
			// Yields one frame at a time while LoadingScreen.Instance tests true.
			while (LoadingScreen.Instance)
			{
				yield return null;
			}

		    while (currentNode < cutSceneNodes.Length - 1)
            {
                var t = 0f;
                // The progress rate is the start node's speed divided by the segment length, and t
                // gains 10 * deltaTime * rate per frame. Speed 1 over 20 units gives 0.5 per
                // second, a 2 second segment, which is about 10 * speed units per second.
                // Coincident nodes give an infinite rate, which Clamp01 turns into t = 1 at once.
                var tMax = (cutSceneNodes[currentNode + 1].transform.position - cutSceneNodes[currentNode].transform.position).magnitude;
                var speed = cutSceneNodes[currentNode].speed / tMax;

				bool continueloop = true;
			    // The start node's delay runs before each segment in scaled time. The final node's
			    // delay, speed and easing are never read.
			    yield return new WaitForSeconds(cutSceneNodes[currentNode].delay);
                while (continueloop)
				{               
					transform.position = Vector3.Lerp(cutSceneNodes[currentNode].transform.position,
					                                  cutSceneNodes[currentNode + 1].transform.position,
					                                  cutSceneNodes[currentNode].moveEasingFunction(0f, 1f, t));
					transform.forward = Vector3.Lerp(cutSceneNodes[currentNode].transform.forward,
					                                 cutSceneNodes[currentNode + 1].transform.forward,
					                                 cutSceneNodes[currentNode].rotateEasingFunction(0f, 1f, t));

					_targetFOV = Mathf.Lerp(cutSceneNodes[currentNode].camFieldOfView,
					                        cutSceneNodes[currentNode + 1].camFieldOfView,
					                        cutSceneNodes[currentNode].fovEasingFunction(0f, 1f, t));

					// The pose is written before t is checked, so the pass that finds t at 1
					// writes the exact end pose and then ends the segment.
					if (t < 1f)
					{
                        t += Time.deltaTime * 10f * speed;
                        t = Mathf.Clamp01(t);
						continueloop = true;
					}
					else
						continueloop = false;

					yield return null;
				}

				currentNode++;
			}

            // The appended rest-pose node is a helper made for this run only.
            if (endAtCharacter)
                Destroy(cutSceneNodes[cutSceneNodes.Length - 1].gameObject);

            // IsMovingVia is false inside onComplete, so the callback may start another path,
            // and the camera stays in MoveTo until the callback or caller sets another mode.
            _moveViaCoroutine = null;
            if (onComplete != null)
                onComplete();
        }
    }
}
