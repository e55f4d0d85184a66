/*
 * Switches between a HUD panel and a dialog panel. The first two methods show one and hide the
 * other; the third shows or hides both together.
 */
using UnityEngine;

namespace CommandoX
{
	[AddComponentMenu("CommandoX/RunningPanel")]
	public class RunningPanel : MonoBehaviour
	{
		[SerializeField]
		private GameObject _hudPanel;
		[SerializeField]
		private GameObject _dialogPanel;

		public void ShowHUDPanel(bool show)
		{
			this._hudPanel.SetActive(show);
			this._dialogPanel.SetActive(!show);
		}

		public void ShowDialogPanel(bool show)
		{
			this._hudPanel.SetActive(!show);
			this._dialogPanel.SetActive(show);
		}

		public void ShowHUDAndDialogPanel(bool show)
		{
			this._hudPanel.SetActive(show);
			this._dialogPanel.SetActive(show);
		}
	}
}
