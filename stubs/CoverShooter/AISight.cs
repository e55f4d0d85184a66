// Stand-in for the AI package's AISight: an enemy is alerted while a player is within its sight distance.
using UnityEngine;

namespace CoverShooter
{
    public class AISight : MonoBehaviour
    {
        /// <summary>
        /// How far the enemy sees, in metres, all around (no line-of-sight test).
        /// </summary>
        public float Distance = 20f;

        /// <summary>
        /// True while an active object tagged Player is within Distance of this object.
        /// </summary>
        public bool IsAlerted
        {
            get
            {
                GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

                for (int i = 0; i < players.Length; i++)
                {
                    if ((players[i].transform.position - transform.position).magnitude <= Distance)
                        return true;
                }

                return false;
            }
        }
    }
}
