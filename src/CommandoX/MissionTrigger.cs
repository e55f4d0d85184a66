/*
 * Reports the player's arrival to the `ITriggerReciever` assigned in `triggerReceiver`. With
 * `_triggerStayTime` at zero it reports on enter. Otherwise it reports once the player has stayed
 * that long, counted down in `OnTriggerStay`. Exits reset an unfinished countdown, inform the
 * receiver and post the timer stop event.
 */
using DortaTix;
using UnityEngine;

namespace CommandoX
{
	[RequireComponent(typeof(Collider))]
	[AddComponentMenu("CommandoX/Mission/Mission Trigger")]
	public class MissionTrigger : MonoBehaviour
	{
		[SerializeField]
		float _triggerStayTime;
		
		/// <summary>
		/// Hidden in the inspector because it is set from code, for example by
		/// `TriggerBasedObjective.Awake`.
		/// </summary>
		[HideInInspector]
		public ITriggerReciever triggerReceiver;

		float _triggerTimer;

		void Awake()
		{
			_triggerTimer = _triggerStayTime;
		}

		void OnTriggerEnter(Collider other)
		{
			if (other.gameObject.tag != "Player")
			{
				return;
			}
			// With a zero stay time `_triggerTimer` also starts at zero, so `OnTriggerStay` never
			// counts and only this path reports.
			if (triggerReceiver != null && _triggerStayTime == 0)
			{
				triggerReceiver.TriggerReceiverOnEnter(other, this.gameObject);
			}
		}

		void OnTriggerStay(Collider other)
		{
			if (other.gameObject.tag != "Player")
			{
				return;
			}
			if (_triggerTimer > 0)
			{
				_triggerTimer -= Time.deltaTime;
				// The report fires on the frame the timer crosses zero; after that the
				// `_triggerTimer > 0` check stops any further counting or reporting.
				if (triggerReceiver != null && _triggerTimer <= 0)
				{
					triggerReceiver.TriggerReceiverOnEnter(other, this.gameObject);
				}
			}
		}

		void OnTriggerExit(Collider other)
		{
			if (other.gameObject.tag != "Player")
			{
				return;
			}
			if (triggerReceiver != null)
			{
				if (_triggerTimer > 0f)
				{
					// Only an unfinished countdown restarts; a finished one stays at or below
					// zero.
					_triggerTimer = _triggerStayTime;
				}
				triggerReceiver.TriggerReceiverOnExit(other, this.gameObject);
				AkSoundEngine.PostEvent("Stop_Timer", gameObject);
			}
		}
	}
}
