using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics.Experimental.Tracker;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The scene of the analytics event parameters ("EventParams"), read as the engine's event
	/// tracker reads them. (The gun picks and their two ammo bars are in every level's pause panel.)
	/// </summary>
	public static class OtherScenes
	{
		public static void Register()
		{
			EngineHost.RegisterScene("EventParams", BuildEventParams);
		}

		/// <summary>
		/// An event tracker's parameters as the editor stores them (the serializer gives every
		/// string and serializable field a value): a padded static level name, the sound toggle's
		/// isOn and its transform.position (dynamic), and an empty static string (invalid).
		/// </summary>
		static void BuildEventParams()
		{
			GameObject canvas = Kit.Go("EventCanvas");
			canvas.AddComponent<Canvas>();
			Toggle sound = Kit.Toggle(canvas, "SoundToggle", null, "Sound");
			sound.isOn = true;
			sound.transform.position = new Vector3(-200f, 100f, 0f);
			AnalyticsEventParamListContainer list = new AnalyticsEventParamListContainer();
			list.parameters.Add(Param(" level ", ValueProperty.PropertyType.Static, " City1 ", null, null));
			list.parameters.Add(Param("sound", ValueProperty.PropertyType.Dynamic, "", sound, "isOn"));
			list.parameters.Add(Param("position", ValueProperty.PropertyType.Dynamic, "", sound.gameObject, "transform.position"));
			list.parameters.Add(Param("player", ValueProperty.PropertyType.Static, "", null, null));
			EventParamsView view = Kit.Add<EventParamsView>("EventTracker", canvas);
			view.Parameters = list;
			view.Texts = Kit.Texts(canvas, "Param", list.parameters.Count);
		}

		public static AnalyticsEventParam Param(string name, ValueProperty.PropertyType type, string value, Object target, string path)
		{
			TrackableField field = new TrackableField().Set("m_Target", target).Set("m_Path", path ?? "");
			ValueProperty property = new ValueProperty().Set("m_PropertyType", type).Set("m_Value", value)
				.Set("m_ValueType", "System.String").Set("m_Target", field);
			return new AnalyticsEventParam().Set("m_Name", name).Set("m_GroupID", "").Set("m_Value", property);
		}
	}

	/// <summary>
	/// The engine's event tracker's view of its parameters: "name = value", or "(invalid)".
	/// </summary>
	public class EventParamsView : MonoBehaviour
	{
		public AnalyticsEventParamListContainer Parameters;
		public Text[] Texts;

		void Update()
		{
			List<AnalyticsEventParam> list = Parameters.parameters;
			for (int i = 0; i < list.Count; i++)
				Texts[i].text = list[i].name + " = " + (list[i].valueProperty.IsValid() ? list[i].value : "(invalid)");
		}
	}
}
