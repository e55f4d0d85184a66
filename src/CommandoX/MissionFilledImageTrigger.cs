/*
 * A timed zone that the player must stand in. While a collider tagged "Player" stays inside, the
 * timer counts down from `_completionTime` and the remaining fraction is sent to
 * `MissionFilledImageManager`. The timer sound is posted once per stay. At zero it hides the
 * image, invokes `event_OnComplete` and posts the stop event. Leaving early resets the countdown.
 * After completion the timer stays at or below zero, so completion happens only once.
 */
using DortaTix;
using UnityEngine;
using UnityEngine.Events;

namespace CommandoX
{
	[RequireComponent(typeof(BoxCollider))]
	[AddComponentMenu("CommandoX/Mission/MissionFilledImageTrigger")]
	public class MissionFilledImageTrigger : MonoBehaviour
	{
		[SerializeField]
		float _completionTime = 3f;
		float _timer = 0f;
		[SerializeField]
		UnityEvent event_OnComplete = new UnityEvent();
		bool _timerSoundPending = true;

		void Awake()
		{
			// Forces the required box collider into trigger mode so `OnTriggerStay` and
			// `OnTriggerExit` are called.
			GetComponent<BoxCollider>().isTrigger = true;
			_timer = _completionTime;
		}

		void OnTriggerStay(Collider other)
		{
			if (other.gameObject.tag == "Player")
			{
				if (_timer > 0f)
				{
					_timer -= Time.deltaTime;
					// The ratio counts down: with `_completionTime` 3 and one second elapsed,
					// `_timer` is 2 and the fill is 2/3.
					DortaTix.Singleton<MissionFilledImageManager>.Instance.OnFilledImageTriggerStay(this.transform, _timer / _completionTime);
					if (_timerSoundPending)
					{
						AkSoundEngine.PostEvent("Play_Timer", gameObject);
						_timerSoundPending = false;
					}
					if (_timer <= 0f)
					{
						DortaTix.Singleton<MissionFilledImageManager>.Instance.OnFilledImageTriggerActionComplete();
						event_OnComplete.Invoke();
						AkSoundEngine.PostEvent("Stop_Loudspeaker", gameObject);
					}
				}
			}
		}

		void OnTriggerExit(Collider other)
		{
			if (other.gameObject.tag == "Player")
			{
				// Exiting after completion leaves the timer at or below zero, so the zone stays
				// finished.
				if (_timer > 0)
				{
					_timer = _completionTime;
					DortaTix.Singleton<MissionFilledImageManager>.Instance.OnFilledImageTriggerActionComplete();
				}
			}
			// Runs for any collider that exits, tagged "Player" or not, and re-arms the timer
			// sound for the next stay.
			_timerSoundPending = true;
		}
	}
}
