/*
 * Keeps a static registry of aim targets that other code can scan. Each instance adds itself on
 * Awake and removes itself on OnDead or OnDestroy. Height gives the CharacterMotor's current
 * height when one is present, otherwise the serialized value.
 */
using UnityEngine;
using CoverShooter;
using System.Collections.Generic;

namespace CommandoX
{
    [RequireComponent(typeof(CharacterHealth))]
    [AddComponentMenu("CommandoX/Character/Character Aim Target")]
    public class CharacterAimTarget : MonoBehaviour
    {
        /// <summary>
        /// Not read anywhere in this class.
        /// </summary>
        [Tooltip("Higher the priority, more likely is the character to shoot this target")]
        public float minRadius;
        CharacterMotor _characterMotor;
        [SerializeField]
        float _height = 1f;

        /// <summary>
        /// Shared by every instance. A static field survives scene loads, so stale entries are kept
        /// out only because each target removes itself.
        /// </summary>
        static List<CharacterAimTarget> _allCharacterAimTargets = new List<CharacterAimTarget>();
        public static List<CharacterAimTarget> AllCharacterAimTargets { get { return _allCharacterAimTargets; } private set { _allCharacterAimTargets = value; } }

        public float Height
        {
            get
            {
                if (_characterMotor)
                    return _characterMotor.CurrentHeight;
                else
                    return _height;
            }
            // The setter changes only the fallback; while a motor is present, Height keeps
            // returning the motor's value.
            set
            {
                _height = value;
            }
        }

        private void Awake()
        {
            AllCharacterAimTargets.Add(this);
            _characterMotor = GetComponent<CharacterMotor>();
        }

        private void OnDestroy()
        {
            AllCharacterAimTargets.Remove(this);
        }

        /// <summary>
        /// Removing at death takes dead characters out at once; the later Remove in OnDestroy finds
        /// nothing and returns false.
        /// </summary>
        void OnDead()
        {
            AllCharacterAimTargets.Remove(this);
        }
    }
}
