/*
 * Fills a dialog's title and content texts, then opens it through the Dialog component.
 */
using UnityEngine;
using UnityEngine.UI;
using DortaTix;

namespace CommandoX
{
	[AddComponentMenu("CommandoX/GUI/PopupTextDialog")]
	public class PopupTextDialog : MonoBehaviour
	{
		public Dialog Dialog
		{
			get
			{
				return this._dialog;
			}
		}

		[SerializeField]
		private Dialog _dialog;
		[SerializeField]
		private Text _titleText;
		[SerializeField]
		private Text _contentText;

		public void ShowDialog(string title, string content)
		{
			this._titleText.text = title;
			this._contentText.text = content;
			this.Dialog.OpenDialog();
		}
	}
}
