/*
 * Shows pooled PopUpText items at the screen point of a world position, using the injected camera
 * and a pool prepared in Awake.
 */
using UnityEngine;
using DortaTix;
using Zenject;

namespace CommandoX
{
	[AddComponentMenu("CommandoX/GUI/PopUp Text Panel")]
	public class PopUpTextPanel : Singleton<PopUpTextPanel>
	{
		#region Properties
		[Inject(Id = 3)]
		[SerializeField]
		private Camera _mainCamera;
		[SerializeField]
		private Pool _popupTextPool = new Pool();
		#endregion

		protected override void Awake()
		{
			base.Awake();
			this._popupTextPool.InitiatePool();
		}

		/// <summary>
		/// The popup is placed at the camera's screen point for worldPos and parented under this
		/// panel before its text starts animating.
		/// </summary>
		public void ShowPopUpText(Vector3 worldPos, string text, Color color)
		{
			PoolObject popup = this._popupTextPool.GetFromPool(this._mainCamera.WorldToScreenPoint(worldPos), Quaternion.identity, this.transform);
			popup.GetComponent<PopUpText>().SetText(text, color);
		}
	}
}
