using UnityEngine;

namespace DortaTix
{
	/// <summary>
	/// Told by a trigger when the player enters or leaves it; invoker is the trigger's GameObject.
	/// </summary>
	public interface ITriggerReciever
	{
		void TriggerReceiverOnEnter(Collider other, GameObject invoker);
		void TriggerReceiverOnExit(Collider other, GameObject invoker);
	}
}
