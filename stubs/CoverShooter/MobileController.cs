// Stand-in for the character package's MobileController: turns stick input into moving, turning and firing the character it sits on.
using UnityEngine;

namespace CoverShooter
{
    /// <summary>
    /// Sits on the character's object with its CharacterMotor (whose Gun it fires) and its
    /// CharacterHealth (a dead character neither moves nor fires).
    /// </summary>
    public class MobileController : MonoBehaviour
    {
        /// <summary>
        /// Height above the character's position that shots leave from.
        /// </summary>
        const float ShotHeight = 1f;

        /// <summary>
        /// The ground direction that a stick pushed up means, usually the camera's facing.
        /// </summary>
        public Vector3 Forward = Vector3.forward;

        public bool HasMovement;
        /// <summary>
        /// Movement stick: x to the right of Forward, y along Forward, length up to 1.
        /// </summary>
        public Vector2 Movement;
        public CharacterSpeed Speed = CharacterSpeed.Run;
        public bool IsCrouching;

        public bool HasAiming;
        /// <summary>
        /// Aim stick, turned by Forward like Movement.
        /// </summary>
        public Vector2 Aiming;
        public float Magnitude;
        public bool Fire;
        public bool IsAllowedToFire = true;
        public float LookInputHorizontal;

        /// <summary>
        /// Metres per second at full stick.
        /// </summary>
        public float RunSpeed = 4f;
        public float SprintSpeed = 7f;

        /// <summary>
        /// Seconds until the gun may fire again.
        /// </summary>
        float _fireWait;

        void Update()
        {
            CharacterMotor motor = GetComponent<CharacterMotor>();
            bool alive = !GetComponent<CharacterHealth>()._isDead;

            motor.IsCrouching = IsCrouching;
            motor.IsAiming = alive && HasAiming;

            _fireWait = Mathf.Max(0f, _fireWait - Time.deltaTime);

            if (!alive)
                return;

            Vector3 forward = new Vector3(Forward.x, 0f, Forward.z);
            forward = forward.sqrMagnitude > 0.000001f ? forward.normalized : Vector3.forward;
            Vector3 right = new Vector3(forward.z, 0f, -forward.x);

            Vector3 move = right * Movement.x + forward * Movement.y;
            Vector3 aim = right * Aiming.x + forward * Aiming.y;

            if (HasMovement)
            {
                float speed = Speed == CharacterSpeed.Sprint ? SprintSpeed : RunSpeed;
                transform.position += move * speed * Time.deltaTime;
            }

            // The character faces where it aims, else where it walks.
            if (HasAiming && aim.sqrMagnitude > 0.000001f)
                transform.rotation = Quaternion.LookRotation(aim.normalized);
            else if (HasMovement && move.sqrMagnitude > 0.000001f)
                transform.rotation = Quaternion.LookRotation(move.normalized);

            if (Fire && HasAiming && IsAllowedToFire && motor.Gun && aim.sqrMagnitude > 0.000001f)
            {
                // Several shots in one long frame keep the rate fixed whatever the frame length.
                float interval = 1f / Mathf.Max(0.01f, motor.Gun.Rate);

                while (_fireWait <= 0f)
                {
                    Shoot(motor.Gun, aim.normalized);
                    _fireWait += interval;
                }
            }
        }

        /// <summary>
        /// One shot: a ray from a little above the character along the aim, up to the gun's
        /// range, ignoring triggers and the character's own colliders. The CharacterHealth of the
        /// object hit (or of its nearest parent that has one) is dealt the gun's damage.
        /// </summary>
        void Shoot(Gun gun, Vector3 direction)
        {
            Collider[] own = GetComponentsInChildren<Collider>();
            bool[] wasEnabled = new bool[own.Length];

            for (int i = 0; i < own.Length; i++)
            {
                wasEnabled[i] = own[i].enabled;
                own[i].enabled = false;
            }

            RaycastHit hit;
            bool hasHit = Physics.Raycast(transform.position + Vector3.up * ShotHeight, direction, out hit, gun.Distance, -1, QueryTriggerInteraction.Ignore);

            for (int i = 0; i < own.Length; i++)
                own[i].enabled = wasEnabled[i];

            if (!hasHit)
                return;

            CharacterHealth target = hit.collider.GetComponentInParent<CharacterHealth>();

            if (target)
                target.Deal(gun.Damage);
        }
    }
}
