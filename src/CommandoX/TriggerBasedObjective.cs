/*
 * Completes the objective after every child `MissionTrigger` has reported the player. In `Awake`
 * it registers itself as the receiver on each child trigger and counts them.
 */
using DortaTix;
using UnityEngine;
using UnityEngine.Events;

namespace CommandoX
{
	[AddComponentMenu("CommandoX/Mission/Trigger Based Objective")]
	public class TriggerBasedObjective : MissionObjective, ITriggerReciever
	{
		MissionTrigger[] _objectiveTriggers;
		int _triggersLeft = 0;

		protected override void Awake()
		{
			base.Awake();

			_objectiveTriggers = GetComponentsInChildren<MissionTrigger>();
			for(int i = 0; i < _objectiveTriggers.Length; i++)
			{
				_objectiveTriggers[i].triggerReceiver = this;
			}
			// With no child triggers the count starts at zero and is only decremented below it, so
			// the objective never completes.
			_triggersLeft = _objectiveTriggers.Length;
		}

		public void TriggerReceiverOnEnter(Collider other, GameObject invoker)
		{
			// Deactivating the reporting trigger stops it from firing again, so each trigger
			// counts once.
			invoker.SetActive(false);
			_triggersLeft--;
			if (_triggersLeft == 0)
			{
				CompleteObjective();
			}
		}

		/// <summary>
		/// Exits need no handling here.
		/// </summary>
		public void TriggerReceiverOnExit(Collider other, GameObject invoker)
		{

		}
	}
}
