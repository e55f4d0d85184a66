/*
 * Drives one shared HUD fill image for mission triggers. `Awake` points the image at the injected
 * camera and hides it. `OnFilledImageTriggerStay` shows it, attaches it to the caller's transform
 * and sets the fill. `OnFilledImageTriggerActionComplete` hides it again.
 */
using DortaTix;
using Zenject;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CommandoX
{
	[AddComponentMenu("CommandoX/Mission/MissionFilledImageManager")]
	public class MissionFilledImageManager : DortaTix.Singleton<MissionFilledImageManager>
	{
		[SerializeField]
		HUDFilledImage _hUDFilledImage;
		/// <summary>
		/// Filled by Zenject using the identifier given here, and also serialized so it can be set
		/// in the inspector.
		/// </summary>
		[Inject(Id = 3)]
		[SerializeField]
		Camera _targetCamera;

		protected override void Awake()
		{
			base.Awake();
			_hUDFilledImage.SetTargetCamera(_targetCamera);
			_hUDFilledImage.gameObject.SetActive(false);
		}

		/// <summary>
		/// Called on every frame the player stays in a trigger, so the image follows whichever
		/// trigger called it last.
		/// </summary>
		public void OnFilledImageTriggerStay(Transform targetTransform, float fillRatio)
		{
			if (!_hUDFilledImage.gameObject.activeSelf)
			{
				_hUDFilledImage.gameObject.SetActive(true);
			}
			_hUDFilledImage.SetTargetTransform(targetTransform);
			// The trigger's ratio can fall below zero on its final frame, for example a timer of
			// -0.01 over 3 seconds; clamping keeps the fill within 0 to 1.
			_hUDFilledImage.SetFillAmount(Mathf.Clamp01(fillRatio));
		}

		public void OnFilledImageTriggerActionComplete()
		{
			if (_hUDFilledImage.gameObject.activeSelf)
			{
				_hUDFilledImage.gameObject.SetActive(false);
			}
		}
	}
}
