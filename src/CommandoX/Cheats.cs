/*
 * Static cheat helpers. They add fixed amounts to GameData.Salary, or flip IsTakingDamage on the
 * player or on the CharacterHealth components under EnemyHolder.
 */
using DortaTix;
using UnityEngine;
using CoverShooter;
using UnityEngine.SceneManagement;

namespace CommandoX
{
    public class Cheats : MonoBehaviour
    {
        public static void AddCurrency()
        {
            Singleton<GameData>.Instance.Salary += 10000;
        }
		
		public static void AddCurrencyLakh()
		{
			Singleton<GameData>.Instance.Salary += 100000;
		}

        public static void TogglePlayerImortalStatus()
        {
			GameObject player = GameObject.FindWithTag("Player");
			// Each call flips the current value, so two calls restore the original state.
			player.GetComponent<CharacterHealth>().IsTakingDamage = !player.GetComponent<CharacterHealth>().IsTakingDamage;
			Debug.Log ("Player taking damage set to " + player.GetComponent<CharacterHealth>().IsTakingDamage);
        }

        public static void ToggleAllEnemiesImortalStatus()
        {
            // includeInactive is left false, so enemies on inactive objects are not toggled.
            CharacterHealth[] enemyHealths = Singleton<EnemyHolder>.Instance.GetComponentsInChildren<CharacterHealth>();

            for (int i = 0; i < enemyHealths.Length; i++)
            {
                // Each enemy is flipped on its own, so enemies whose flags already differ stay
                // different.
                enemyHealths[i].IsTakingDamage = !enemyHealths[i].IsTakingDamage;
            }
        }
    }
}
