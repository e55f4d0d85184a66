/*
 * Holds the serializable settings that Dialog animates. Each transition stores start and end
 * values, a speed, an ease type, and the runtime timer and easing delegate that Dialog drives. The
 * Image and RectTransform wrappers pair a target component with an opening and a closing
 * transition, with defaults set in field initializers or constructors.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DortaTix
{
	[System.Serializable]
	public class VectorTransformation
	{
		public Vector3 start, end;
		/// <summary>
		/// Timer units per second of unscaled time; the default of 1 makes a transition last about
		/// one second.
		/// </summary>
		public float animationSpeed;
		public EaseType easeType;
		/// <summary>
		/// Runs from 0 to 1 during a dialog run, and Dialog resets it when each run starts.
		/// </summary>
		[HideInInspector] public float timer;
		/// <summary>
		/// Unity does not serialize delegates, so after loading this must be rebuilt by
		/// UpdateEasingFunction, which Dialog does once per instance.
		/// </summary>
		[HideInInspector] public EasingEquations.EasingFunction easingFunction;

		public VectorTransformation(Vector3 start, Vector3 end, float animationSpeed = 1f, EaseType easeType = EaseType.linear)
		{
			this.start = start;
			this.end = end;
			this.animationSpeed = animationSpeed;
			this.easeType = easeType;
			this.timer = 0f;
			UpdateEasingFunction();
		}

		public void UpdateEasingFunction()
		{
			this.easingFunction = EasingEquations.GetEasingFunction(easeType);
		}
	}

	[System.Serializable]
	public class ColorTransformation
	{
		public Color start, end;
		public float animationSpeed;
		public EaseType easeType;
		[HideInInspector] public float timer;
		[HideInInspector] public EasingEquations.EasingFunction easingFunction;

		public ColorTransformation(Color start, Color end, float animationSpeed = 1f, EaseType easeType = EaseType.linear)
		{
			this.start = start;
			this.end = end;
			this.animationSpeed = animationSpeed;
			this.easeType = easeType;
			this.timer = 0f;
			UpdateEasingFunction();
		}

		public void UpdateEasingFunction()
		{
			this.easingFunction = EasingEquations.GetEasingFunction(easeType);
		}
	}

	[System.Serializable]
	public class ImageTransformation
	{
		public Image image;
	}

	[System.Serializable]
	public class ImageColorTransformation : ImageTransformation
	{
		/// <summary>
		/// By default, fades a black overlay from alpha 0 to 0.5 on opening and back to 0 on
		/// closing.
		/// </summary>
		public ColorTransformation opening = new ColorTransformation(new Color(0, 0, 0, 0), new Color(0, 0, 0, .5f));
		public ColorTransformation closing = new ColorTransformation(new Color(0, 0, 0, .5f), new Color(0, 0, 0, 0));
	}

	[System.Serializable]
	public class RectTransformTransformation
	{
		public RectTransform rectTransform;
	}

	[System.Serializable]
	public class RectTransformVector3Transformation : RectTransformTransformation
	{
		public VectorTransformation opening, closing;
	}

	[System.Serializable]
	public class RectTransformPosTransformation : RectTransformVector3Transformation
	{
		public RectTransformPosTransformation()
		{
			// By default, slides from local y 768 to the origin on opening and back on closing.
			opening = new VectorTransformation(new Vector3(0, 768, 0), Vector3.zero);
			closing = new VectorTransformation(Vector3.zero, new Vector3(0, 768, 0));
		}
	}

	[System.Serializable]
	public class RectTransformScaleTransformation : RectTransformVector3Transformation
	{
		public RectTransformScaleTransformation()
		{
			opening = new VectorTransformation(Vector3.zero, Vector3.one);
			closing = new VectorTransformation(Vector3.one, Vector3.zero);
		}
	}
}
