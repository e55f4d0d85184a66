// Stand-in for the character package's CharacterHealth: hit points, damage and a single death per life.
using UnityEngine;
using UnityEngine.Events;

namespace CoverShooter
{
    public class CharacterHealth : MonoBehaviour
    {
        public float MaxHealth = 100f;

        /// <summary>
        /// While false, Deal does nothing.
        /// </summary>
        public bool IsTakingDamage = true;

        /// <summary>
        /// Set once health reaches 0; cleared when health is raised above 0 again.
        /// </summary>
        public bool _isDead;

        /// <summary>
        /// Raised once on each death, before the OnDead message goes to the object's scripts.
        /// </summary>
        public UnityEvent event_OnDead = new UnityEvent();

        [SerializeField]
        float _health = 100f;

        /// <summary>
        /// Never below 0. Reaching 0 kills the character once; a value above 0 revives a dead one.
        /// </summary>
        public float Health
        {
            get { return _health; }
            set
            {
                _health = Mathf.Max(0f, value);

                if (_health > 0f)
                    _isDead = false;
                else if (!_isDead)
                    Die();
            }
        }

        /// <summary>
        /// Takes damage off the health, only while IsTakingDamage and alive.
        /// </summary>
        public void Deal(float damage)
        {
            if (!IsTakingDamage || _isDead)
                return;

            Health = _health - damage;
        }

        void Die()
        {
            _isDead = true;
            event_OnDead.Invoke();
            // Barrel, EnemyCash, CharacterAimTarget and the like listen for this message.
            gameObject.SendMessage("OnDead", SendMessageOptions.DontRequireReceiver);
        }
    }
}
