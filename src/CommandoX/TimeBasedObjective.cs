/*
 * Starts the HUD timer with `_time`. If the level passes within that many seconds, the objective
 * completes just before the mission completes.
 */
using DortaTix;
using UnityEngine;

namespace CommandoX
{
	[AddComponentMenu("CommandoX/Mission/Time Based Objective")]
	public class TimeBasedObjective : MissionObjective
	{
		[SerializeField]
		float _time = 60;
		
		protected override void Start()
		{
			base.Start();
			Singleton<HUDTimer>.Instance.SetTimer(_time);
			Level.ActiveLevel.event_BeforeMissionComplete.AddListener(BeforeMissionComplete);
		}

		void OnDestroy()
		{
			// Unity's null check skips unsubscribing when the level object is already gone.
			if (Level.ActiveLevel)
			{
				Level.ActiveLevel.event_BeforeMissionComplete.RemoveListener(BeforeMissionComplete);
			}
		}

		void BeforeMissionComplete(bool passed)
		{
			// With `_time` 60, a pass at 45 seconds completes the objective, while a pass at 61
			// seconds or any failure does not.
			if (passed && Level.ActiveLevel.TimePassed <= _time)
			{
				CompleteObjective();
			}
		}
	}
}
