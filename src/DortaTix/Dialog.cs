/*
 * Plays opening and closing animations for a UI dialog by driving each listed Image color,
 * RectTransform local position and local scale from its start value to its end value through an
 * eased timer on a coroutine. OpenDialog activates the GameObject and starts the opening run.
 * CloseDialog starts the closing run, which deactivates the GameObject once it completes. Only one
 * run exists at a time, tracked in _dialogCorutine, and each new call stops the current run.
 * event_OnOpen or event_OnClose fires when a run finishes, and easing delegates are looked up once
 * before the first run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DortaTix
{
	[AddComponentMenu("DortaTix/GUI/Dialog")]
	public sealed class Dialog : MonoBehaviour
	{
		/// <summary>
		/// Each entry pairs an Image with its own opening and closing color transitions; an empty
		/// array adds no animation.
		/// </summary>
		[SerializeField]
		private ImageColorTransformation[] _imageColorAnimations = new ImageColorTransformation[0];
		[SerializeField]
		private RectTransformPosTransformation[] _rectTransformPosAnimations = new RectTransformPosTransformation[0];
		[SerializeField]
		private RectTransformScaleTransformation[] _rectTransformScaleAnimations = new RectTransformScaleTransformation[0];
		/// <summary>
		/// Raised by the coroutine only when its run finishes, not when a run is stopped by a later
		/// OpenDialog or CloseDialog.
		/// </summary>
		public UnityEvent
			event_OnOpen = new UnityEvent(),
			event_OnClose = new UnityEvent();
		/// <summary>
		/// Never reset, so changing an easeType at runtime has no effect until UpdateEasingFunction
		/// is called on that entry.
		/// </summary>
		private bool _initiated = false;
		/// <summary>
		/// Handle of the run in progress, or null when none runs; it lets a call stop the old run
		/// first, so two coroutines never write the same properties.
		/// </summary>
		private Coroutine _dialogCorutine;

		private void Awake()
		{
			InitiateIfRequired();
		}

		public void OpenDialog()
		{
			InitiateIfRequired();
			// Activation must come first because StartCoroutine cannot start a coroutine on an
			// inactive GameObject.
			this.gameObject.SetActive(true);
			if (_dialogCorutine != null)
				StopCoroutine(_dialogCorutine);
			// A stopped closing run never deactivates the object, and the new run restarts from
			// opening.start rather than from the values currently on screen.
			_dialogCorutine = StartCoroutine(DialogCoroutine(true));
		}

		public void CloseDialog()
		{
			InitiateIfRequired();
			// An inactive dialog counts as closed: nothing animates and event_OnClose is not
			// raised.
			if (!this.gameObject.activeSelf)
				return;
			if (_dialogCorutine != null)
				StopCoroutine(_dialogCorutine);
			_dialogCorutine = StartCoroutine(DialogCoroutine(false));
		}

		private IEnumerator DialogCoroutine(bool open)
		{
			// Each flag stays true while its group still has an entry with a timer below 1; a
			// group is revisited only while its flag is set.
			bool continueColorLoop = true, continuePosLoop = true, continueScaleLoop = true;
			// Both directions are reset, so an interrupted run leaves no stale progress for the
			// next one.
			for (int i = 0; i < _imageColorAnimations.Length; i++)
				_imageColorAnimations[i].opening.timer = _imageColorAnimations[i].closing.timer = 0;
			for (int i = 0; i < _rectTransformPosAnimations.Length; i++)
				_rectTransformPosAnimations[i].opening.timer = _rectTransformPosAnimations[i].closing.timer = 0;
			for (int i = 0; i < _rectTransformScaleAnimations.Length; i++)
				_rectTransformScaleAnimations[i].opening.timer = _rectTransformScaleAnimations[i].closing.timer = 0;

			if (open)
			{
				// If all three arrays are empty, the loop still makes one pass and waits one frame
				// before the event fires.
				while (continueColorLoop || continuePosLoop || continueScaleLoop)
				{
					if (continueColorLoop)
					{
						continueColorLoop = false;
						for (int i = 0; i < _imageColorAnimations.Length; i++)
						{
							// The value is written before the timer advances, so the frame after
							// the timer reaches 1 writes the exact end value and then clears the
							// flag. LerpUnclamped lets an easing result outside 0 to 1 extrapolate
							// past start or end.
							_imageColorAnimations[i].image.color = Color.LerpUnclamped(_imageColorAnimations[i].opening.start, _imageColorAnimations[i].opening.end, _imageColorAnimations[i].opening.easingFunction(0, 1, _imageColorAnimations[i].opening.timer));
							if (_imageColorAnimations[i].opening.timer < 1f)
							{
								// Unscaled time keeps the animation running while Time.timeScale
								// is 0. At animationSpeed 2 and 60 frames per second, the timer
								// gains about 0.033 per frame and reaches 1 after 30 frames, which
								// is half a second. At speed 0 it never reaches 1, and the run
								// continues until it is stopped.
								_imageColorAnimations[i].opening.timer += Time.unscaledDeltaTime * _imageColorAnimations[i].opening.animationSpeed;
								// Clamping makes the final step land on exactly 1, however long
								// the frame was.
								_imageColorAnimations[i].opening.timer = Mathf.Clamp01(_imageColorAnimations[i].opening.timer);
								continueColorLoop = true;
							}
						}
					}

					if (continuePosLoop)
					{
						continuePosLoop = false;
						for (int i = 0; i < _rectTransformPosAnimations.Length; i++)
						{
							_rectTransformPosAnimations[i].rectTransform.localPosition = Vector3.LerpUnclamped(_rectTransformPosAnimations[i].opening.start, _rectTransformPosAnimations[i].opening.end, _rectTransformPosAnimations[i].opening.easingFunction(0, 1, _rectTransformPosAnimations[i].opening.timer));
							if (_rectTransformPosAnimations[i].opening.timer < 1f)
							{
								_rectTransformPosAnimations[i].opening.timer += Time.unscaledDeltaTime * _rectTransformPosAnimations[i].opening.animationSpeed;
								_rectTransformPosAnimations[i].opening.timer = Mathf.Clamp01(_rectTransformPosAnimations[i].opening.timer);
								continuePosLoop = true;
							}
						}
					}

					if (continueScaleLoop)
					{
						continueScaleLoop = false;
						for (int i = 0; i < _rectTransformScaleAnimations.Length; i++)
						{
							_rectTransformScaleAnimations[i].rectTransform.localScale = Vector3.LerpUnclamped(_rectTransformScaleAnimations[i].opening.start, _rectTransformScaleAnimations[i].opening.end, _rectTransformScaleAnimations[i].opening.easingFunction(0, 1, _rectTransformScaleAnimations[i].opening.timer));
							if (_rectTransformScaleAnimations[i].opening.timer < 1f)
							{
								_rectTransformScaleAnimations[i].opening.timer += Time.unscaledDeltaTime * _rectTransformScaleAnimations[i].opening.animationSpeed;
								_rectTransformScaleAnimations[i].opening.timer = Mathf.Clamp01(_rectTransformScaleAnimations[i].opening.timer);
								continueScaleLoop = true;
							}
						}
					}
					// Advances one step per frame, with all three groups moving in the same frame.
					yield return null;
				}
				// Raised only after every color, position and scale entry has reached timer 1, with
				// the run over, so a listener may open or close the dialog again.
				_dialogCorutine = null;
				event_OnOpen.Invoke();
			}
			else
			{
				while (continueColorLoop || continuePosLoop || continueScaleLoop)
				{
					if (continueColorLoop)
					{
						continueColorLoop = false;
						for (int i = 0; i < _imageColorAnimations.Length; i++)
						{
							_imageColorAnimations[i].image.color = Color.LerpUnclamped(_imageColorAnimations[i].closing.start, _imageColorAnimations[i].closing.end, _imageColorAnimations[i].closing.easingFunction(0, 1, _imageColorAnimations[i].closing.timer));
							if (_imageColorAnimations[i].closing.timer < 1f)
							{
								_imageColorAnimations[i].closing.timer += Time.unscaledDeltaTime * _imageColorAnimations[i].closing.animationSpeed;
								_imageColorAnimations[i].closing.timer = Mathf.Clamp01(_imageColorAnimations[i].closing.timer);
								continueColorLoop = true;
							}
						}
					}

					if (continuePosLoop)
					{
						continuePosLoop = false;
						for (int i = 0; i < _rectTransformPosAnimations.Length; i++)
						{
							_rectTransformPosAnimations[i].rectTransform.localPosition = Vector3.LerpUnclamped(_rectTransformPosAnimations[i].closing.start, _rectTransformPosAnimations[i].closing.end, _rectTransformPosAnimations[i].closing.easingFunction(0, 1, _rectTransformPosAnimations[i].closing.timer));
							if (_rectTransformPosAnimations[i].closing.timer < 1f)
							{
								_rectTransformPosAnimations[i].closing.timer += Time.unscaledDeltaTime * _rectTransformPosAnimations[i].closing.animationSpeed;
								_rectTransformPosAnimations[i].closing.timer = Mathf.Clamp01(_rectTransformPosAnimations[i].closing.timer);
								continuePosLoop = true;
							}
						}
					}

					if (continueScaleLoop)
					{
						continueScaleLoop = false;
						for (int i = 0; i < _rectTransformScaleAnimations.Length; i++)
						{
							_rectTransformScaleAnimations[i].rectTransform.localScale = Vector3.LerpUnclamped(_rectTransformScaleAnimations[i].closing.start, _rectTransformScaleAnimations[i].closing.end, _rectTransformScaleAnimations[i].closing.easingFunction(0, 1, _rectTransformScaleAnimations[i].closing.timer));
							if (_rectTransformScaleAnimations[i].closing.timer < 1f)
							{
								_rectTransformScaleAnimations[i].closing.timer += Time.unscaledDeltaTime * _rectTransformScaleAnimations[i].closing.animationSpeed;
								_rectTransformScaleAnimations[i].closing.timer = Mathf.Clamp01(_rectTransformScaleAnimations[i].closing.timer);
								continueScaleLoop = true;
							}
						}
					}
					yield return null;
				}
				_dialogCorutine = null;
				event_OnClose.Invoke();
			}
			// A listener that opened or closed the dialog again has started a newer run.
			if (_dialogCorutine != null)
				yield break;
			if (open)
			{
			}
			else
			{
				// Reached only after a completed close when no event listener has started a newer
				// run.
				this.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Caches the easing delegate of every opening and closing transition; the flag limits this
		/// work to the first call, whether it comes from Awake, OpenDialog or CloseDialog.
		/// </summary>
		private void InitiateIfRequired()
		{
			if (!_initiated)
			{
				for (int i = 0; i < _imageColorAnimations.Length; i++)
				{
					_imageColorAnimations[i].opening.UpdateEasingFunction();
					_imageColorAnimations[i].closing.UpdateEasingFunction();
				}
				for (int i = 0; i < _rectTransformPosAnimations.Length; i++)
				{
					_rectTransformPosAnimations[i].opening.UpdateEasingFunction();
					_rectTransformPosAnimations[i].closing.UpdateEasingFunction();
				}
				for (int i = 0; i < _rectTransformScaleAnimations.Length; i++)
				{
					_rectTransformScaleAnimations[i].opening.UpdateEasingFunction();
					_rectTransformScaleAnimations[i].closing.UpdateEasingFunction();
				}
				_initiated = true;
			}
		}
	}
}
