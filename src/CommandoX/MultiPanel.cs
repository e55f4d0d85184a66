/*
 * Shows at most one of several image-and-panel pairs over a shared background, as a toggle.
 * SetActivePanel hides everything, then shows the requested pair unless the id is negative or
 * already active. Example: with panel 1 open, SetActivePanel(1) closes it and ActivePanel becomes
 * -1.
 */
using UnityEngine;

namespace CommandoX
{
	[System.Serializable]
	public class MPanel
	{
		public GameObject myImage;
		public GameObject myPanel;
	}

	[AddComponentMenu("CommandoX/GUI/Mulit Panel")]
	public class MultiPanel : MonoBehaviour
	{
		#region Properties
		public int ActivePanel
		{
			get { return this._activePanel; }
			private set { this._activePanel = value; }
		}
		/// <summary>
		/// -1 means no panel is open.
		/// </summary>
		private int _activePanel = -1;
		[SerializeField]
		private GameObject _backgroundImage;
		[SerializeField]
		private MPanel[] _mPanels = new MPanel[2];
		#endregion

		private void Start()
		{
			this.SetActivePanel(-1);
		}

		public void SetActivePanel(int panelId)
		{
			this._backgroundImage.SetActive(false);
			for (int i = 0; i < this._mPanels.Length; i++)
			{
				this._mPanels[i].myImage.SetActive(false);
				this._mPanels[i].myPanel.SetActive(false);
			}

			if (panelId >= 0 && panelId != this.ActivePanel)
			{
				this._backgroundImage.SetActive(true);
				this._mPanels[panelId].myImage.SetActive(true);
				this._mPanels[panelId].myPanel.SetActive(true);
				this.ActivePanel = panelId;
			}
			else
			{
				this.ActivePanel = -1;
			}
		}
	}
}
