/*
 * Displays a cost string and forwards clicks to StorePanel's premium mode handler.
 */
using UnityEngine;
using UnityEngine.UI;
using DortaTix;

namespace CommandoX
{
	[AddComponentMenu("CommandoX/GUI/Premium Mode Button")]
	[RequireComponent(typeof(Button))]
	public class PremiumModeButton : MonoBehaviour
	{
		#region Properties
		[SerializeField]
		private Text _costText;
		#endregion

		public void SetCost(string cost)
		{
			this._costText.text = cost;
		}

		public void Click()
		{
			Singleton<StorePanel>.Instance.PremiumModeButtonClick();
		}
	}
}
