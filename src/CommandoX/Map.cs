/*
 * Minimap that scrolls and rotates a map image around the player and places a blip for each enemy
 * and one for the current checkpoint. Start clones a blip per enemy found under the injected
 * container and collects the checkpoint transforms. LateUpdate runs after movement, picks up the
 * player from GameManager if the injected reference is missing, and redraws. Checkpoints are
 * visited in hierarchy order: the next one becomes active when the player comes within a set
 * distance of the current one.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

using DortaTix;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/GUI/Map")]
    public class Map : MonoBehaviour
    {
        /// <summary>
        /// Dividing world offsets by 0.2 scales them by 5: an enemy 10 world units away is drawn 50
        /// UI units from the centre.
        /// </summary>
        const float worldToUIScale = 0.2f;
        /// <summary>
        /// The player must come within 5 world units of a checkpoint, measured in 3D, for the next
        /// one to become active.
        /// </summary>
        const float checkpointChangeDistance = 5.0f;
        /// <summary>
        /// Maximum distance of the checkpoint blip from the map centre, in UI units.
        /// </summary>
        const float mapRadius = 155;

        [SerializeField]
        Transform _mapImage;
        [SerializeField]
        Transform _playerArrow;
        [SerializeField]
        GameObject _enemyBlipPrefab;
        [SerializeField]
        Transform _checkpointBlip;

        [SerializeField, Inject]
        CoverShooter.CharacterHealth _playerTarget;
        [SerializeField, Inject(Id = 1), HideInInspector]
        Transform _enemyTargetsContainer;
        [SerializeField, Inject(Id = 2), HideInInspector]
        Transform _checkpointsContainer;
        /// <summary>
        /// Parallel to _enemyBlips: blip x tracks enemy x.
        /// </summary>
        CoverShooter.CharacterHealth[] _enemyTargets;
        Transform[] _enemyBlips;

        Transform[] _checkpoints;
        int _activeCheckpoint;

        void Start()
        {
            _enemyTargets = _enemyTargetsContainer.GetComponentsInChildren<CoverShooter.CharacterHealth>();
            _enemyBlips = new Transform[_enemyTargets.Length];
            for (int x = 0; x < _enemyBlips.Length; x++)
            {
                GameObject blip = Instantiate(_enemyBlipPrefab, _mapImage);
                _enemyBlips[x] = blip.transform;
            }
            // GetComponentsInChildren<Transform> returns the container's own Transform at index 0,
            // followed by its descendants in hierarchy order.
            _checkpoints = _checkpointsContainer.GetComponentsInChildren<Transform>();

            // The template is destroyed after cloning, so later code must not instantiate it
            // again.
            Destroy(_enemyBlipPrefab);
        }
        void LateUpdate()
        {
            // Unity's null check also catches a destroyed player, and the reference is then taken
            // again from GameManager.
            if(!_playerTarget)
            {
                _playerTarget = Singleton<GameManager>.Instance.PlayerHealth;
            }

            UpdateMap();
        }

        void UpdateMap()
        {
            ((RectTransform)_mapImage).pivot = new Vector2(0.5f + _playerTarget.transform.position.x / 400.0f, 0.5f + _playerTarget.transform.position.z / 400.0f);
            _mapImage.localPosition = Vector3.zero;
            // Rotates the map by the player's yaw so the player's heading stays fixed on screen.
            _mapImage.localEulerAngles = new Vector3(0, 0, _playerTarget.transform.eulerAngles.y);
            for (int x = 0; x < _enemyBlips.Length; x++)
            {
                if (_enemyBlips[x])
                {
                    if(_enemyTargets[x].Health <= 0)
                        Destroy(_enemyBlips[x].gameObject);

                    _enemyBlips[x].localPosition = new Vector3(_enemyTargets[x].transform.position.x - _playerTarget.transform.position.x, _enemyTargets[x].transform.position.z - _playerTarget.transform.position.z, 0) / worldToUIScale;
                }
            }
            if (_activeCheckpoint < _checkpoints.Length)
            {
                Vector3 pos = new Vector3(_checkpoints[_activeCheckpoint].position.x - _playerTarget.transform.position.x, _checkpoints[_activeCheckpoint].position.z - _playerTarget.transform.position.z, 0) / worldToUIScale;
                // Off-map checkpoints stay on the rim: an offset of 40 world units becomes 200 UI
                // units and is clamped to 155 in the same direction.
                pos = Vector3.ClampMagnitude(pos, mapRadius);
                _checkpointBlip.localPosition = pos;

                if ((_checkpoints[_activeCheckpoint].position - _playerTarget.transform.position).magnitude < checkpointChangeDistance)
                {
                    // The last checkpoint stays active, so its blip keeps showing after it is
                    // reached.
                    if (_activeCheckpoint < _checkpoints.Length - 1)
                    {
                        _activeCheckpoint++;

                    }
                }
            }
        }
    }
}
