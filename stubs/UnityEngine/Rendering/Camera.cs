// Stand-in for the game engine's Camera and Screen: no rendering, only the projection between world and a fixed-size screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class Camera : Behaviour
	{
		static readonly List<Camera> _all = new List<Camera>();

		[SerializeField] float _fieldOfView = 60f;
		[SerializeField] bool _orthographic;
		[SerializeField] float _orthographicSize = 5f;

		public Camera() { _all.Add(this); }

		/// <summary>The first enabled camera, on an active object, whose object is tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				_all.RemoveAll(c => !c);
				return _all.Find(c => c.isActiveAndEnabled && c.gameObject.CompareTag("MainCamera"));
			}
		}

		/// <summary>Vertical field of view in degrees.</summary>
		public float fieldOfView { get { return _fieldOfView; } set { _fieldOfView = value; } }
		public bool orthographic { get { return _orthographic; } set { _orthographic = value; } }
		/// <summary>Half the view's height in world units, when orthographic.</summary>
		public float orthographicSize { get { return _orthographicSize; } set { _orthographicSize = value; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Half extents of the view at distance z in front of the camera.
		float HalfHeight(float z) { return _orthographic ? _orthographicSize : z * (float)Math.Tan(_fieldOfView * 0.5f * Mathf.Deg2Rad); }

		/// <summary>Screen pixels (origin bottom left); z is the distance in front of the camera along its forward.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float hh = HalfHeight(local.z), hw = hh * aspect;
			return new Vector3((local.x / hw + 1f) * 0.5f * pixelWidth, (local.y / hh + 1f) * 0.5f * pixelHeight, local.z);
		}

		/// <summary>The world point at the screen pixel, position.z in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float hh = HalfHeight(position.z), hw = hh * aspect;
			Vector3 local = new Vector3((position.x / pixelWidth * 2f - 1f) * hw, (position.y / pixelHeight * 2f - 1f) * hh, position.z);
			return transform.position + transform.rotation * local;
		}
	}
}
