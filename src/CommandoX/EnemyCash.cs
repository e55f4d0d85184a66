/*
 * Hides an enemy's cash pickup until the enemy dies. The CashTrigger, taken from the field or from
 * the children, is disabled at Awake and enabled on OnDead.
 */
using UnityEngine;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/General/Enemy Cash")]
    public class EnemyCash : MonoBehaviour
    {
        [SerializeField]
        CashTrigger _cashTrigger;

        void Awake()
        {
            // GetComponentInChildren skips inactive objects, so without a reference the pickup
            // must start active.
            if (!_cashTrigger)
            {
                _cashTrigger = GetComponentInChildren<CashTrigger>();
            }
            _cashTrigger.gameObject.SetActive(false);
        }

        void OnDead()
        {
            _cashTrigger.gameObject.SetActive(true);
        }
    }
}
