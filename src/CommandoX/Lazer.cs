/*
 * Draws an aim laser with a LineRenderer while the character is alive, aiming and holding a gun.
 * The end point is the first raycast hit within the gun's range, or the full range straight ahead.
 */
using UnityEngine;
using CoverShooter;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/Lazer")]
    public class Lazer : MonoBehaviour
    {
        [SerializeField]
        LineRenderer _lineRenderer;
        [SerializeField]
        CharacterMotor _characterMotor;
        [SerializeField]
        CharacterHealth _characterHealth;
        RaycastHit _hit;

        void Update()
        {
            UpdateLazer();
        }

        void UpdateLazer()
        {
            if (_characterHealth.Health > 0f && _characterMotor.IsAiming)
            {
                // The enabled flag is checked before writing, so it is set only when it changes.
                if (!_lineRenderer.enabled)
                {
                    _lineRenderer.enabled = true;
                }
                if (_characterMotor.Gun)
                {
                    // Mask -1 covers every layer, and trigger colliders are ignored.
                    if (Physics.Raycast(transform.position, transform.forward, out _hit, _characterMotor.Gun.Distance, -1, QueryTriggerInteraction.Ignore))
                    {
                        // The hit point is converted to local space, which fits only a renderer
                        // with useWorldSpace off and its first point at the origin.
                        _lineRenderer.SetPosition(1, transform.InverseTransformPoint(_hit.point));
                    }
                    else
                    {
                        // Local +Z is transform.forward, so this is the end of the same ray when
                        // nothing is hit.
                        _lineRenderer.SetPosition(1, new Vector3(0, 0, _characterMotor.Gun.Distance));
                    }
                }
                else if (_lineRenderer.enabled)
                {
                    _lineRenderer.enabled = false;
                }
            }
            else if (_lineRenderer.enabled)
            {
                _lineRenderer.enabled = false;
            }
        }
    }
}
