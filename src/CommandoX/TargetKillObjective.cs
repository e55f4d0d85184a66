/*
 * Completes the objective once the listed targets have raised `event_OnDead` at least `_kills`
 * times in total. Each death event counts once.
 */
using CoverShooter;
using DortaTix;
using UnityEngine;
using UnityEngine.Events;

namespace CommandoX
{
	[AddComponentMenu("CommandoX/Mission/TargetKillObjective")]
	public class TargetKillObjective : MissionObjective
	{
		[SerializeField]
		CharacterHealth[] _targets;
		[SerializeField]
		int _kills = 1;
		int _deadCount = 0;

		protected override void Awake()
		{
			base.Awake();
			
			for (int i =0; i < _targets.Length;i++)
			{
				_targets[i].event_OnDead.AddListener(OnTargetDeath);
			}
		}

		void OnTargetDeath()
		{
			_deadCount ++;
			// Deaths after the threshold call `CompleteObjective` again, which returns immediately
			// because the objective is already completed.
			if (_deadCount >= _kills)
			{
				CompleteObjective();
			}
		}
	}
}
