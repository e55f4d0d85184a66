// Stand-in for the character package's CharacterMotor: the character's held gun, aiming and crouching state.
using UnityEngine;

namespace CoverShooter
{
    public class CharacterMotor : MonoBehaviour
    {
        /// <summary>
        /// The gun in the character's hands, or null when unarmed.
        /// </summary>
        public Gun Gun;

        /// <summary>
        /// Set by the MobileController while the player aims.
        /// </summary>
        public bool IsAiming;

        /// <summary>
        /// Set by the MobileController from its IsCrouching input.
        /// </summary>
        public bool IsCrouching;

        public float StandingHeight = 2f;
        public float CrouchHeight = 1.2f;

        public float CurrentHeight
        {
            get { return IsCrouching ? CrouchHeight : StandingHeight; }
        }
    }
}
