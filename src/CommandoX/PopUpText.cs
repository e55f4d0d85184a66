/*
 * Floating text: once SetText is called, it rises 500 units while fading out, then deactivates its
 * own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using DortaTix;

namespace CommandoX
{
	[RequireComponent(typeof(Text))]
	[AddComponentMenu("CommandoX/GUI/PopUp Text")]
	public class PopUpText : MonoBehaviour
	{
		private Text _text;
		private float _startYPos;

		private void Awake()
		{
			this._text = this.GetComponent<Text>();
		}

		public void SetText(string text, Color color)
		{
			this._text.text = text;
			this._text.color = color;
			this.StartCoroutine(this.Animate());
		}

		/// <summary>
		/// t advances by a quarter of scaled delta time, so the animation lasts about 4 seconds and
		/// pauses while Time.timeScale is 0. Rise and fade follow the same eased value.
		/// </summary>
		private System.Collections.IEnumerator Animate()
		{
			this._startYPos = this.transform.localPosition.y;
			float t = 0;
			while (t < 1f)
			{
				this.transform.localPosition = new Vector3(this.transform.localPosition.x, this._startYPos + 500.0f * EasingEquations.easeOutQuad(0.0f, 1.0f, t), this.transform.localPosition.z);
				this._text.color = new Color(this._text.color.r, this._text.color.g, this._text.color.b, 1 - EasingEquations.easeOutQuad(0.0f, 1.0f, t));
				t += Time.deltaTime * 0.25f;
				yield return null;
			}
			this.gameObject.SetActive(false);
		}
	}
}
