// Stand-in for the game engine's UI graphics (Graphic, Text, Image) and Canvas: data components, nothing is drawn.
namespace UnityEngine
{
	public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : MonoBehaviour
	{
		[SerializeField] Color _color = Color.white;

		public Color color { get { return _color; } set { _color = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		[SerializeField] string _text = "";

		public string text { get { return _text; } set { _text = value ?? ""; } }
	}

	public class Image : Graphic
	{
		[SerializeField] Sprite _sprite;
		[SerializeField] float _fillAmount = 1f;

		/// <summary>The sprite shown; null shows a blank (white) image.</summary>
		public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
		/// <summary>Portion shown, 0..1.</summary>
		public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
	}
}
