using DortaTix;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace CommandoX
{
	public abstract class MissionObjective : MonoBehaviour
	{
		[SerializeField]
		int _objectiveId;
		[SerializeField]
		bool _checkCompletionOnStart = true;
		[SerializeField]
		UnityEvent _onObjectiveComplete = new UnityEvent();

		public static int ObjectivesCompleted { get; private set; }
		public bool ObjectiveCompleted { get; private set; }
		static Scene _countedScene;

		protected virtual void Awake()
		{
			// The count is static and shared. The first objective that awakes in a newly loaded
			// scene resets it to zero; one whose object starts inactive keeps the count.
			if (gameObject.scene != _countedScene)
			{
				_countedScene = gameObject.scene;
				ObjectivesCompleted = 0;
			}
		}

		protected virtual void Start()
		{
			if (_checkCompletionOnStart)
			{
				// _objectiveId must index the saved level's array. A saved completion only ticks
				// the HUD and does not set ObjectiveCompleted.
				if (Singleton<SavegameManager>.Instance.userData.missionSelectionData.ActiveEnvironementData.ActiveLevel.objectivesCompleted[_objectiveId])
				{
					Singleton<HUDObjectivePanel>.Instance.SetObjectiveStatus(_objectiveId, true);
				}
			}
		}

		/// <summary>
		/// Called to complete objective, inheriting classes should implement this method or call this method to complete the objective after custom conditions are met.
		/// </summary>
		protected void CompleteObjective()
		{
			if (ObjectiveCompleted) {
				return;
			}

			Singleton<HUDObjectivePanel>.Instance.SetObjectiveStatus(_objectiveId, true);

			ObjectiveCompleted = true;
			ObjectivesCompleted ++;
			_onObjectiveComplete.Invoke();
			// Listeners run before removal, because Unity destroys the object at the end of the
			// frame.
			Destroy(gameObject);
		}
	}
}
