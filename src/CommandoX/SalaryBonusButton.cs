/*
 * Displays an image, salary and cost for one salary bonus offer, and forwards clicks to
 * StorePanel.SalaryBonusButtonClick.
 */
using UnityEngine;
using UnityEngine.UI;
using DortaTix;

namespace CommandoX
{
	[AddComponentMenu("CommandoX/GUI/Salary Bonus Button")]
	[RequireComponent(typeof(Button))]
	public class SalaryBonusButton : MonoBehaviour
	{
		#region Properties
		[SerializeField]
		private Image _image;
		[SerializeField]
		private Text _salaryText;
		[SerializeField]
		private Text _costText;
		#endregion

		public void SetImage(Sprite sprite)
		{
			this._image.sprite = sprite;
		}

		public void SetSalary(string salary)
		{
			this._salaryText.text = salary;
		}

		public void SetCost(string cost)
		{
			this._costText.text = cost;
		}

		/// <summary>
		/// buttonId comes from the caller and is passed through unchanged.
		/// </summary>
		public void Click(int buttonId)
		{
			Singleton<StorePanel>.Instance.SalaryBonusButtonClick(buttonId);
		}
	}
}
