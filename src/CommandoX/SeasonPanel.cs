/*
 * Lists one environment's levels as buttons in a scrolling container. Initiate must run first: it
 * turns the single template LevelSelectButton into a fixed set of 16 and measures the layout.
 * SetupSeasonDisplay then fills the buttons from SavegameManager data for one environment and
 * sizes the container. SetActiveLevel marks the chosen level, and SetNormalizedScrollPosition
 * scrolls to it.
 */
using UnityEngine;
using UnityEngine.UI;
using DortaTix;

namespace CommandoX
{
	[AddComponentMenu("CommandoX/SeasonPanel")]
	public class SeasonPanel : MonoBehaviour
	{
		#region Properties
		public RectTransform panel;
		public ScrollRect scrollRect;
		public RectTransform buttonsContainer;
		public EnvironmentLock environmentLock;
		[HideInInspector]
		public VerticalLayoutGroup levelButtonsVerticalLayoutGroup;
		[HideInInspector]
		public float levelSelectButtonHeight;
		[HideInInspector]
		public LevelSelectButton[] levelSelectButtons;
		/// <summary>
		/// Index of the button currently marked selected, or -1 for none.
		/// </summary>
		[HideInInspector]
		public int lastSelectedButton = -1;
		#endregion

		public void Initiate()
		{
			LevelSelectButton templateButton = this.buttonsContainer.GetComponentInChildren<LevelSelectButton>();
			this.levelButtonsVerticalLayoutGroup = this.buttonsContainer.GetComponent<VerticalLayoutGroup>();
			this.levelSelectButtonHeight = templateButton.GetComponent<RectTransform>().sizeDelta.y;

			// Fixed capacity of 16 buttons. SetupSeasonDisplay indexes one button per level, so an
			// environment needs at most 16 levels.
			this.levelSelectButtons = new LevelSelectButton[16];
			for (int i = 0; i < this.levelSelectButtons.Length; i++)
			{
				GameObject buttonObject = GameObject.Instantiate(templateButton.gameObject, this.buttonsContainer);
				this.levelSelectButtons[i] = buttonObject.GetComponent<LevelSelectButton>();
				this.levelSelectButtons[i].SetSelected(false);

				// A fresh local on each iteration, so each listener reports its own index rather
				// than the loop's final value.
				int buttonId = i;
				buttonObject.GetComponent<Button>().onClick.AddListener(delegate { this.levelSelectButtons[buttonId].Click(buttonId); });
			}
			this.lastSelectedButton = -1;
			// The template is removed after cloning so that only the 16 copies remain.
			GameObject.Destroy(templateButton.gameObject);
		}

		public void SetupSeasonDisplay(int environmentId)
		{
			int i = 0;
			int length = Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[environmentId].levels.Length;
			for (; i < length; i++)
			{
				levelSelectButtons[i].gameObject.SetActive(true);
				levelSelectButtons[i].SetLevelName(Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[environmentId].levels[i].name);
				levelSelectButtons[i].SetImage(Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[environmentId].levels[i].image);
				levelSelectButtons[i].SetStatus(Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[environmentId].levels[i].lockStatus);
				// Each level supplies three objective texts and three completion flags.
				for (int j = 0; j < 3; j++)
				{
					levelSelectButtons[i].SetObjectiveText(j, Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[environmentId].levels[i].objectives[j]);
					levelSelectButtons[i].SetObjectiveCompletionStatus(j, Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[environmentId].levels[i].objectivesCompleted[j]);
				}
				levelSelectButtons[i].SetSelected(false);
			}

			// Continues from the first unused index to hide the leftover buttons.
			for (; i < levelSelectButtons.Length; i++)
			{
				levelSelectButtons[i].gameObject.SetActive(false);
			}

			Vector2 size = this.buttonsContainer.sizeDelta;
			// Height is the buttons plus top and bottom padding plus the spacing between buttons.
			// Example: 4 levels of height 100, with padding 10 and 10 and spacing 5, give 400 + 20
			// + 15 = 435.
			size.y = length * this.levelSelectButtonHeight + this.levelButtonsVerticalLayoutGroup.padding.top + this.levelButtonsVerticalLayoutGroup.padding.bottom + this.levelButtonsVerticalLayoutGroup.spacing * (length - 1);
			this.buttonsContainer.sizeDelta = size;

			this.environmentLock.SetLockStatus(Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[environmentId].lockStatus, Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[environmentId].comingSoonImage);
		}

		public void SetActiveLevel(int level)
		{
			// Only the previously selected button is cleared, so at most one button is marked.
			if (this.lastSelectedButton >= 0)
			{
				this.levelSelectButtons[this.lastSelectedButton].SetSelected(false);
			}
			this.levelSelectButtons[level].SetSelected(true);
			this.lastSelectedButton = level;
		}

		public void SetNormalizedScrollPosition(float pos)
		{
			// Clamped to 0..1; for a ScrollRect, 1 is the top and 0 the bottom.
			this.scrollRect.verticalNormalizedPosition = Mathf.Clamp01(pos);
		}
	}
}
