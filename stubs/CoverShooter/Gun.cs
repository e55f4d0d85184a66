// Stand-in for the character package's Gun: the range, damage and fire rate of one weapon (no ammo, no visuals).
using UnityEngine;

namespace CoverShooter
{
    public class Gun : MonoBehaviour
    {
        /// <summary>
        /// Range of a shot, in metres.
        /// </summary>
        public float Distance = 40f;

        /// <summary>
        /// Damage a single shot deals to the CharacterHealth it hits.
        /// </summary>
        public float Damage = 20f;

        /// <summary>
        /// Shots per second while the trigger is held.
        /// </summary>
        public float Rate = 5f;
    }
}
