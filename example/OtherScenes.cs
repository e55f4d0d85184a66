using System.Collections.Generic;
using CoverShooter;
using UnityEngine;
using UnityEngine.Analytics.Experimental.Tracker;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Scenes of the remaining components: "Armory" (gun picks kept in the shared gun asset and
	/// shown on the two ammo bars) and "EventParams" (analytics event parameters, read as the
	/// engine's event tracker reads them).
	/// </summary>
	public static class OtherScenes
	{
		/// <summary>
		/// The shared "Gun Data" asset: loaded once a run, the same object in every scene.
		/// </summary>
		static SOScript _gunData;

		public static void Register()
		{
			_gunData = ScriptableObject.CreateInstance<SOScript>();
			_gunData.name = "Gun Data";
			EngineHost.RegisterScene("Armory", BuildArmory);
			EngineHost.RegisterScene("EventParams", BuildEventParams);
		}

		/// <summary>
		/// Gun1Button..Gun6Button (tagged Gun1..Gun6, each with its gun's AmmoBar) send "Save_GunN"
		/// to SaveData as the editor wires them; LoadData copies the asset's two slots to the bars
		/// tagged "Main Gun" and "Secondary Gun".
		/// </summary>
		static void BuildArmory()
		{
			GameObject canvas = Kit.Go("ArmoryCanvas");
			canvas.AddComponent<Canvas>();
			SaveData save = Kit.Add<SaveData>("GunPicks", canvas).Set("so", _gunData);
			for (int i = 0; i < LevelHud.GunNames.Length; i++)
			{
				string message = "Save_Gun" + (i + 1);
				Button button = Kit.Button(save.gameObject, "Gun" + (i + 1) + "Button", delegate { save.gameObject.SendMessage(message); });
				button.tag = "Gun" + (i + 1);
				AmmoBar bar = button.gameObject.AddComponent<AmmoBar>();
				bar.Target = Kit.Add<Gun>("Gun", button.gameObject);
				bar.Name = Kit.Text(button.gameObject, "Name", LevelHud.GunNames[i]);
				bar.Icon = Kit.Image(button.gameObject, "Icon", LevelHud.GunNames[i] + "Icon").rectTransform;
			}
			GameObject bars = Kit.Go("AmmoBars", canvas);
			bars.AddComponent<LoadData>().Set("so", _gunData);
			AmmoBarView.Add(bars, "MainGunBar", "Main Gun");
			AmmoBarView.Add(bars, "SecondaryGunBar", "Secondary Gun");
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
	/// What an ammo bar draws (the stand-in draws nothing): the name of the gun it holds.
	/// </summary>
	public class AmmoBarView : MonoBehaviour
	{
		public AmmoBar Bar;
		public Text Label;

		public static void Add(GameObject parent, string name, string tag)
		{
			GameObject go = Kit.Go(name, parent);
			go.tag = tag;
			AmmoBarView view = go.AddComponent<AmmoBarView>();
			view.Bar = go.AddComponent<AmmoBar>();
			view.Label = Kit.Text(go, "Label");
		}

		void LateUpdate()
		{
			Label.text = Bar.Name != null ? Bar.Name.text : "";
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
