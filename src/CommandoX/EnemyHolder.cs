/*
 * Tracks every enemy under this object. Awake collects their CharacterHealth and AISight
 * components and counts deaths through event_OnDead. Each frame Update pairs each living enemy
 * with a pooled health bar from EnemyHealthBarManager, hides dead enemies' bars and picks a music
 * state from the number of living alerted enemies.
 */
using DortaTix;
using UnityEngine;
using UnityEngine.Events;
using CoverShooter;

namespace CommandoX
{
    [AddComponentMenu ("CommandoX/General/Enemy Holder")]
    public class EnemyHolder : Singleton<EnemyHolder>
    {
        /// <summary>
        /// These arrays are matched by index: _healthBars[i] belongs to _enemyHealth[i], and
        /// GetAlertedEnemiesCount reads _enemySight[i] with _enemyHealth[i]. The i-th sight and
        /// health must belong to the same enemy, and there can't be more sights than healths.
        /// </summary>
        CharacterHealth[] _enemyHealth;
        AISight[] _enemySight;
        HUDFilledImage[] _healthBars;
        int _alertedEnemiesCount;

        /// <summary>
        /// Counted from death events, not by scanning _isDead.
        /// </summary>
        public int DeadEnemyCount { get; private set; }
        public UnityEvent event_onEnemyDeath = new UnityEvent();

        protected override void Awake()
        {
            base.Awake();
            _enemyHealth = GetComponentsInChildren<CharacterHealth>();
            for (int i = 0; i < _enemyHealth.Length; i++)
            {
                // Subscribed only for the enemies present at Awake; enemies added later are
                // neither counted nor given bars.
                _enemyHealth[i].event_OnDead.AddListener(OnEnemyDeath);
            }
            _enemySight = GetComponentsInChildren<AISight>();
            // Starts all null; Update fills it as bars are taken from the pool.
            _healthBars = new HUDFilledImage[_enemyHealth.Length];
        }

        void Update()
        {
            // A bar hidden with the HUD went back to the pool; all such bars are let go before any
            // is taken again, so no enemy keeps a bar that another has just taken.
            for (int i = 0; i < _healthBars.Length; i++)
            {
                if (_healthBars[i] && !_healthBars[i].gameObject.activeSelf)
                    _healthBars[i] = null;
            }
            // A living enemy takes a bar whenever it has none; a dead enemy's bar is disabled,
            // which returns it to the pool.
            for (int i = 0; i < _healthBars.Length; i++)
            {
                // A dead enemy's bar is hidden and dropped in the same frame.
                if (_enemyHealth[i]._isDead)
                {
                    if (_healthBars[i])
                        _healthBars[i].gameObject.SetActive(false);
                    _healthBars[i] = null;
                }
                else
                {
                    if (!_healthBars[i])
                    {
                        _healthBars[i] = EnemyHealthBarManager.Instance.GetHealthBar();
                        _healthBars[i].SetTargetTransform(_enemyHealth[i].transform);
                    }
                    // Float ratio; health 40 of 100 gives a fill of 0.4.
                    _healthBars[i].SetFillAmount(_enemyHealth[i].Health / _enemyHealth[i].MaxHealth);
                }
            }

            _alertedEnemiesCount = GetAlertedEnemiesCount();

            // Three or more alerted enemies select heavy combat, none selects stealth, and one or
            // two select light combat. The state is posted every frame, even when the count has
            // not changed.
            if (_alertedEnemiesCount >= 3)
            {
                AkSoundEngine.PostEvent("State_CombatHeavy", gameObject);
            }
            else if (_alertedEnemiesCount == 0)
            {
                AkSoundEngine.PostEvent("State_Stealth", gameObject);
            }
            else
            {
                AkSoundEngine.PostEvent("State_CombatLight", gameObject);
            }
        }

        public int GetAlertedEnemiesCount()
        {
            int count = 0;
            for (int i = 0; i < _enemySight.Length; i++)
            {
                // A dead enemy never counts, even if its sight is still alerted.
                if (_enemySight[i].IsAlerted && !_enemyHealth[i]._isDead)
                {
                    count++;
                }
            }
            return count;
        }

        void OnEnemyDeath()
        {
            // The counter is raised before listeners run, so they see the new total.
            DeadEnemyCount++;
            event_onEnemyDeath.Invoke();
        }
    }
}
