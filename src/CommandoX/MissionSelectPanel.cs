/*
 * Shows one environment's missions at a time and slides between neighbouring environments using
 * two SeasonPanel instances: the one in the scene and a clone made in Awake. Start shows the saved
 * environment with no animation. The left and right buttons step _currentDisplayEnvironment and
 * run SetActiveEnvironment, which swaps the active panel index, fills the incoming panel through
 * SetActiveEnvironmentDirect, and animates both panels and the title bar. Mission data, the saved
 * environment and its active level are read from SavegameManager's missionSelectionData.
 * SetActiveLevel writes the chosen level back there.
 */
using UnityEngine;
using UnityEngine.UI;
using DortaTix;

namespace CommandoX
{
	[AddComponentMenu("CommandoX/GUI/Mission Select Panel")]
	public class MissionSelectPanel : Singleton<MissionSelectPanel>
	{
		/// <summary>
		/// Horizontal local-position offset where a panel waits at the side; a slide moves panels
		/// between 0 and plus or minus this value.
		/// </summary>
		private float _panelOffPos = 1920f;

		#region Properties

		[SerializeField]
		private GameObject _seasonPanelObject;
		[SerializeField]
		private Button _leftButton;
		[SerializeField]
		private Button _rightButton;
		[SerializeField]
		private RectTransform _titleBar;
		[SerializeField]
		private Text[] _titleTexts;
		[SerializeField]
		private GameObject[] _titleImages;
		[SerializeField]
		private GameObject[] _titleLineImages;
		/// <summary>
		/// The two panels take turns. _activeSeasonPanel indexes the one on show, and the other is
		/// parked at the side and hidden between slides.
		/// </summary>
		private SeasonPanel[] _seasonPanels;
		private int _activeSeasonPanel;
		/// <summary>
		/// Cached in Awake; a slide shifts the title bar by half of this width.
		/// </summary>
		private float _titleBarWidth;
		/// <summary>
		/// The environment shown now, which can differ from the saved activeEnvironment until a
		/// level is chosen in it.
		/// </summary>
		private int _currentDisplayEnvironment;
		#endregion

		protected override void Awake()
		{
			base.Awake();
			this._seasonPanels = new SeasonPanel[2];

			// The clone goes right after the original among its siblings, so both share a parent.
			// It is made before Initiate, while the original still holds only its template button.
			GameObject clonedPanelObject = GameObject.Instantiate(this._seasonPanelObject, this._seasonPanelObject.transform.parent);
			clonedPanelObject.transform.SetSiblingIndex(this._seasonPanelObject.transform.GetSiblingIndex() + 1);

			this._seasonPanels[0] = this._seasonPanelObject.GetComponent<SeasonPanel>();
			this._seasonPanels[1] = clonedPanelObject.GetComponent<SeasonPanel>();

			for (int i = 0; i < this._seasonPanels.Length; i++)
			{
				this._seasonPanels[i].Initiate();
			}

			this._titleBarWidth = this._titleBar.sizeDelta.x;
		}

		private void Start()
		{
			// Panel 0 starts centred at x 0 and panel 1 waits, hidden, at +_panelOffPos; both take
			// the active panel's y.
			this._seasonPanels[0].panel.localPosition = new Vector3(0, this._seasonPanels[this._activeSeasonPanel].panel.localPosition.y, 0);
			this._seasonPanels[1].panel.localPosition = new Vector3(this._panelOffPos, this._seasonPanels[this._activeSeasonPanel].panel.localPosition.y, 0);

			this._seasonPanels[1].panel.gameObject.SetActive(false);

			this._activeSeasonPanel = 0;
			this._currentDisplayEnvironment = Singleton<SavegameManager>.Instance.userData.missionSelectionData.activeEnvironment;
			// At the first or last environment, the button that would step past the end is
			// disabled.
			if (this._currentDisplayEnvironment == 0)
			{
				this._leftButton.interactable = false;
			}
			else if (this._currentDisplayEnvironment == Singleton<SavegameManager>.Instance.userData.missionSelectionData.TotalEnvironements - 1)
			{
				this._rightButton.interactable = false;
			}

			this.SetActiveEnvironmentDirect(this._currentDisplayEnvironment);
			this.SetEnvironmentTitleDirect(this._currentDisplayEnvironment);
		}

		#region Mission Selection Change Functions

		/// <summary>
		/// Steps back one environment and slides with direction -1, so the new panel enters from
		/// the left; at environment 0 nothing happens. StopAllCoroutines ends any slide still
		/// running before the new one starts.
		/// </summary>
		public void EnvironmentLeftButtonClick()
		{
			if (this._currentDisplayEnvironment > 0)
			{
				this._currentDisplayEnvironment--;
				this.StopAllCoroutines();
				StartCoroutine(this.SetActiveEnvironment(this._currentDisplayEnvironment, -1));
			}
		}

		/// <summary>
		/// Mirror of the left click: steps forward, up to TotalEnvironements - 1, and slides with
		/// direction 1.
		/// </summary>
		public void EnvironmentRightButtonClick()
		{
			if (this._currentDisplayEnvironment < Singleton<SavegameManager>.Instance.userData.missionSelectionData.TotalEnvironements - 1)
			{
				this._currentDisplayEnvironment++;
				this.StopAllCoroutines();
				StartCoroutine(this.SetActiveEnvironment(this._currentDisplayEnvironment, 1));
			}
		}

		/// <summary>
		/// Fills the active panel. The saved selection and scroll are restored only for the saved
		/// environment. Example: active level 3 of 7 levels gives 3 / 6 = 0.5, so the scroll is
		/// 0.5. Level 0 gives 1, which is the top of the list, also in a one-level season.
		/// </summary>
		public void SetActiveEnvironmentDirect(int environmentId)
		{
			this._seasonPanels[this._activeSeasonPanel].SetupSeasonDisplay(environmentId);

			if (environmentId == Singleton<SavegameManager>.Instance.userData.missionSelectionData.activeEnvironment)
			{
				this._seasonPanels[this._activeSeasonPanel].SetActiveLevel(Singleton<SavegameManager>.Instance.userData.missionSelectionData.ActiveEnvironementData.activeLevel);
				float levelFraction = (float)Singleton<SavegameManager>.Instance.userData.missionSelectionData.ActiveEnvironementData.activeLevel / Mathf.Max(1, Singleton<SavegameManager>.Instance.userData.missionSelectionData.ActiveEnvironementData.levels.Length - 1);

				this._seasonPanels[this._activeSeasonPanel].SetNormalizedScrollPosition(1 - levelFraction);
			}
		}

		/// <summary>
		/// Selects a level on the shown panel and makes it the saved choice. The displayed
		/// environment becomes activeEnvironment, then its activeLevel is set. The second write
		/// indexes environments by the value just stored, so the order matters.
		/// </summary>
		public void SetActiveLevel(int level)
		{
			this._seasonPanels[this._activeSeasonPanel].SetActiveLevel(level);

			Singleton<SavegameManager>.Instance.userData.missionSelectionData.activeEnvironment = this._currentDisplayEnvironment;
			Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[Singleton<SavegameManager>.Instance.userData.missionSelectionData.activeEnvironment].activeLevel = level;
		}


		/// <summary>
		/// Text box i shows environment environmentId + i - 2, so box 2 is the current one.
		/// Example: environmentId 0 gives ids -2 and -1 to boxes 0 and 1, and both are blanked. All
		/// images are re-enabled first so that boxes blanked earlier can show again.
		/// </summary>
		public void SetEnvironmentTitleDirect(int environmentId)
		{
			this.EnableAllTitleImages();
			for (int i = 0; i < this._titleTexts.Length; i++)
			{
				this.SetEnvironmentTitlePerBox(i, environmentId + (i - 2));
			}
		}

		private void EnableAllTitleImages()
		{
			for (int i = 0; i < this._titleImages.Length; i++)
			{
				this._titleImages[i].SetActive(true);
			}

			for (int i = 0; i < this._titleLineImages.Length; i++)
			{
				this._titleLineImages[i].SetActive(true);
			}
		}

		/// <summary>
		/// An id outside 0..TotalEnvironements - 1 clears the text and hides the box image and the
		/// line images at boxId and boxId + 1, so _titleLineImages needs an entry one past the
		/// highest box index used.
		/// </summary>
		private void SetEnvironmentTitlePerBox(int boxId, int environmentId)
		{
			if (environmentId >= 0 && environmentId < Singleton<SavegameManager>.Instance.userData.missionSelectionData.TotalEnvironements)
			{
				this._titleTexts[boxId].text = "Season  " + environmentId + " :  " + Singleton<SavegameManager>.Instance.userData.missionSelectionData.environments[environmentId].name;
			}
			else
			{
				this._titleTexts[boxId].text = string.Empty;
				this._titleImages[boxId].SetActive(false);
				this._titleLineImages[boxId].SetActive(false);
				this._titleLineImages[boxId + 1].SetActive(false);
			}
		}
		#endregion

		/// <summary>
		/// Swaps which panel is active, fills the newly active one, parks it on the direction's side and
		/// slides both. With direction 1, the new panel enters from +_panelOffPos and the old one leaves
		/// toward -_panelOffPos.
		/// </summary>
		private System.Collections.IEnumerator SetActiveEnvironment(int environmentId, int direction = 1)
		{
			// The other panel becomes active before SetActiveEnvironmentDirect, so it is filled
			// with the new environment while the old one stays on show.
			int _lastActivePanel = this._activeSeasonPanel;
			if (this._activeSeasonPanel == 0)
			{
				this._activeSeasonPanel = 1;
			}
			else
			{
				this._activeSeasonPanel = 0;
			}

			this.SetActiveEnvironmentDirect(environmentId);
			// The incoming panel is parked at _panelOffPos times direction and shown, and both
			// buttons stay locked for the slide.
			this._seasonPanels[this._activeSeasonPanel].panel.localPosition = new Vector3(this._panelOffPos * direction, this._seasonPanels[this._activeSeasonPanel].panel.localPosition.y, 0);
			this._seasonPanels[this._activeSeasonPanel].panel.gameObject.SetActive(true);
			this._leftButton.interactable = false;
			this._rightButton.interactable = false;

			// Two timers share one loop: the panels advance at 2.5 per unscaled second (about 0.4
			// s) and the title bar at 5 (about 0.2 s). Each branch draws once more after its timer
			// reaches 1, so it lands on its final position. Unscaled time keeps the slide moving
			// while Time.timeScale is 0.
			float timer1 = 0, timer2 = 0;
			bool continueLoop1 = true, continueLoop2 = true;
			while (continueLoop1 || continueLoop2)
			{
				if(continueLoop1)
				{
					continueLoop1 = false;
					this._seasonPanels[this._activeSeasonPanel].panel.localPosition = new Vector3(Mathf.Lerp(this._panelOffPos * direction, 0, EasingEquations.easeOutQuad(0, 1, timer1)), this._seasonPanels[this._activeSeasonPanel].panel.localPosition.y, 0);
					this._seasonPanels[_lastActivePanel].panel.localPosition = new Vector3(Mathf.Lerp(0, -this._panelOffPos * direction, EasingEquations.easeOutQuad(0, 1, timer1)), this._seasonPanels[_lastActivePanel].panel.localPosition.y, 0);
					if (timer1 < 1)
					{
						timer1 += Time.unscaledDeltaTime * 2.5f;
						timer1 = Mathf.Clamp01(timer1);
						continueLoop1 = true;
					}
				}

				if (continueLoop2)
				{
					continueLoop2 = false;
					// The bar shifts half its width against the direction. After the loop it snaps
					// back to 0 as the titles are rebuilt, so the boxes appear to scroll by one.
					this._titleBar.localPosition = new Vector3(Mathf.Lerp(0, -this._titleBarWidth * 0.5f * direction, EasingEquations.easeOutQuad(0, 1, timer2)), this._titleBar.localPosition.y, 0);
					if (timer2 < 1)
					{
						timer2 += Time.unscaledDeltaTime * 5.0f;
						timer2 = Mathf.Clamp01(timer2);
						continueLoop2 = true;
					}
				}
				yield return null;
			}

			// After the slide, the old panel is hidden and each button is re-enabled unless the
			// display is at that end.
			this._seasonPanels[_lastActivePanel].panel.gameObject.SetActive(false);
			this._titleBar.localPosition = new Vector3(0, this._titleBar.localPosition.y, 0);
			if(this._currentDisplayEnvironment == 0)
			{
				this._leftButton.interactable = false;
			}
			else
			{
				this._leftButton.interactable = true;
			}

			if(this._currentDisplayEnvironment == Singleton<SavegameManager>.Instance.userData.missionSelectionData.TotalEnvironements - 1)
			{
				this._rightButton.interactable = false;
			}
			else
			{
				this._rightButton.interactable = true;
			}
			this.SetEnvironmentTitleDirect(this._currentDisplayEnvironment);
		}
	}
}
