/*
 * Handles a cash pickup. When an object tagged Player enters the trigger, it adds the cash to
 * GameData.Salary, shows a popup at the pickup, plays a sound, then destroys the optional glow and
 * the pickup itself.
 */
using UnityEngine;
using DortaTix;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/General/Cash Trigger")]
    public class CashTrigger : MonoBehaviour
    {
        public GameObject cashBoxGlow;
        public float cash = 100.0f;
        void OnTriggerEnter(Collider other)
        {
            //try get the player
            if (other.gameObject.tag == "Player")
            {
                AddCashNow();
                AkSoundEngine.PostEvent("Play_CashBox", this.gameObject);
                if (cashBoxGlow != null)
                {
                    // The glow is destroyed separately because it is a distinct object that is not
                    // removed with this one.
                    Destroy(cashBoxGlow);
                }
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// AddCashNow is public, so cash can be granted without going through the trigger.
        /// </summary>
        public void AddCashNow()
        {
            DortaTix.Singleton<GameData>.Instance.Salary += cash;
            DortaTix.Singleton<PopUpTextPanel>.Instance.ShowPopUpText(transform.position, "Cash: " + cash.SignString() + cash.AbsValue().ToString(), Color.white);
        }
    }
}
