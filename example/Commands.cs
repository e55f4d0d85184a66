using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using DortaTix;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The typed commands, one a line:
	///   wait N                   run N seconds of frames (1/30 s each)
	///   click NAME               a player's click on a button (onClick) or a toggle (flips it), found by
	///                            object name, path "Parent/Child" or the text of its label; "#k" picks the k-th match
	///   key K                    press a key (KeyCode name) for a frame
	///   hold key K / release key K, hold axis NAME V / release axis NAME, hold mouse / release mouse,
	///   hold button NAME / release button NAME
	///   hold mouse X Y           press at a screen point, or move the held mouse there (a drag)
	///   tap X Y                  a mouse click at a screen point
	///   call OBJECT METHOD [ARG] a public method (no property accessor) of a component on an active object,
	///                            as a UnityEvent would call it
	///   load SCENE               load a scene by name
	///   show [NAME]              the UI a player sees now (or under one object)
	///   quit                     the game loses focus and ends
	/// Lines starting with # are comments.
	/// </summary>
	public static class Commands
	{
		public const float Frame = 1f / 30f;

		public static bool QuitRequested { get; internal set; }

		/// <summary>
		/// Runs one command line; false (with the reason printed) when it could not be done.
		/// </summary>
		public static bool Execute(string line)
		{
			string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				return true;
			string command = words[0].ToLowerInvariant();
			string rest = Rest(line);
			try
			{
				switch (command)
				{
					case "wait":
						EngineHost.Run(Number(words, 1), Frame);
						return true;
					case "click":
						return Click(rest);
					case "key":
						EngineHost.PressKey(Key(words, 1));
						EngineHost.RunFrame(Frame);
						return true;
					case "hold":
					case "release":
						return Hold(words, command == "hold");
					case "tap":
						EngineHost.ClickMouse(new Vector2(Number(words, 1), Number(words, 2)));
						EngineHost.RunFrame(Frame);
						EngineHost.RunFrame(Frame);
						return true;
					case "call":
						return Call(words);
					case "load":
						SceneManager.LoadScene(rest);
						EngineHost.RunFrame(Frame);
						return true;
					case "show":
						Console.Write(Show(rest));
						return true;
					case "quit":
					case "exit":
						QuitRequested = true;
						EngineHost.SendApplicationFocus(false);
						return true;
				}
				return Fail("unknown command: " + words[0]);
			}
			catch (CommandException e)
			{
				return Fail(e.Message);
			}
			catch (TargetInvocationException e)
			{
				// Like the engine, a script's exception in a called handler is logged and the game goes on.
				Debug.LogException(e.InnerException);
				return false;
			}
		}

		static bool Fail(string message)
		{
			Console.WriteLine("! " + message);
			return false;
		}

		class CommandException : Exception
		{
			public CommandException(string message) : base(message) { }
		}

		/// <summary>
		/// The line after its first word.
		/// </summary>
		static string Rest(string line)
		{
			string s = line.Trim();
			int space = s.IndexOfAny(new char[] { ' ', '\t' });
			return space < 0 ? string.Empty : s.Substring(space + 1).TrimStart();
		}

		static string Word(string[] words, int index)
		{
			if (index >= words.Length)
				throw new CommandException(words[0] + ": missing argument");
			return words[index];
		}

		static float Number(string[] words, int index)
		{
			float value;
			if (!float.TryParse(Word(words, index), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				throw new CommandException(words[0] + ": not a number: " + words[index]);
			return value;
		}

		static KeyCode Key(string[] words, int index)
		{
			KeyCode key;
			if (!Enum.TryParse(Word(words, index), true, out key))
				throw new CommandException("no key " + words[index]);
			return key;
		}

		static bool Hold(string[] words, bool hold)
		{
			switch (Word(words, 1).ToLowerInvariant())
			{
				case "key":
					EngineHost.HoldKey(Key(words, 2), hold);
					return true;
				case "axis":
					EngineHost.SetAxis(Word(words, 2), hold ? Number(words, 3) : 0f);
					return true;
				case "mouse":
					if (hold && words.Length > 2)
						EngineHost.MoveMouse(new Vector2(Number(words, 2), Number(words, 3)));
					EngineHost.SetMouseButton(0, hold);
					return true;
				case "button":
					EngineHost.SetButton(Word(words, 2), hold);
					return true;
			}
			return Fail(words[0] + ": key, axis, mouse or button expected");
		}

		#region click, call

		/// <summary>
		/// The player's finger goes down for a frame, the click reaches the button (or toggle) as
		/// it comes up, and the frame of the release runs (scripts see the mouse button come up).
		/// </summary>
		static bool Click(string name)
		{
			Selectable target = FindClickable(name);
			if (!target.interactable)
				return Fail("click: " + name + " (" + target.name + ") is not interactable");
			// The press lands on the button, not where a drag left the pointer.
			EngineHost.MoveMouse(target.transform.position);
			EngineHost.SetMouseButton(0, true);
			EngineHost.RunFrame(Frame);
			bool done = target is Button ? ((Button)target).Click() : ((Toggle)target).Click();
			EngineHost.SetMouseButton(0, false);
			EngineHost.RunFrame(Frame);
			return done || Fail("click: " + name + " (" + target.name + ") did not take the click");
		}

		static Selectable FindClickable(string name)
		{
			int index = Index(ref name);
			List<Selectable> found = new List<Selectable>();
			Selectable inactive = null;
			foreach (GameObject go in Hierarchy())
			{
				if (!Matches(go, name))
					continue;
				Selectable selectable = Clickable(go);
				if (selectable == null)
					continue;
				if (go.activeInHierarchy)
					found.Add(selectable);
				else if (inactive == null)
					inactive = selectable;
			}
			if (found.Count == 0)
			{
				// By the text of its label: the first active button or toggle showing that text.
				foreach (GameObject go in Hierarchy())
				{
					Selectable selectable = Clickable(go);
					if (selectable != null && go.activeInHierarchy && ShowsText(go, name))
						found.Add(selectable);
				}
			}
			if (found.Count >= index)
				return found[index - 1];
			if (inactive != null)
				throw new CommandException("click: " + name + " is not active");
			throw new CommandException("click: nothing clickable named " + name);
		}

		static Selectable Clickable(GameObject go)
		{
			Button button = go.GetComponent<Button>();
			if (button != null)
				return button;
			return go.GetComponent<Toggle>();
		}

		static bool ShowsText(GameObject go, string text)
		{
			foreach (Text t in go.GetComponentsInChildren<Text>())
				if (string.Equals(t.text.Trim(), text, StringComparison.OrdinalIgnoreCase))
					return true;
			return false;
		}

		/// <summary>
		/// "NAME#k" picks the k-th match (from 1).
		/// </summary>
		static int Index(ref string name)
		{
			int hash = name.LastIndexOf('#');
			int index;
			if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index) && index > 0)
			{
				name = name.Substring(0, hash).Trim();
				return index;
			}
			return 1;
		}

		/// <summary>
		/// The object's name, or a path "A/B/C" whose last names are the object's and its parents'.
		/// </summary>
		static bool Matches(GameObject go, string path)
		{
			string[] names = path.Split('/');
			Transform t = go.transform;
			for (int i = names.Length - 1; i >= 0; i--)
			{
				if (t == null || !string.Equals(t.name, names[i].Trim(), StringComparison.OrdinalIgnoreCase))
					return false;
				t = t.parent;
			}
			return true;
		}

		public static GameObject FindObject(string name)
		{
			int index = Index(ref name);
			List<GameObject> active = new List<GameObject>();
			List<GameObject> inactive = new List<GameObject>();
			foreach (GameObject go in Hierarchy())
				if (Matches(go, name))
					(go.activeInHierarchy ? active : inactive).Add(go);
			active.AddRange(inactive);
			if (active.Count < index)
				throw new CommandException("no object " + name);
			return active[index - 1];
		}

		/// <summary>
		/// call OBJECT METHOD [ARG]: the first component of the active object with a public method
		/// (not a property accessor) of that name taking no argument or one (a string, number or bool).
		/// </summary>
		static bool Call(string[] words)
		{
			GameObject go = FindObject(Word(words, 1));
			if (!go.activeInHierarchy)
				return Fail("call: " + go.name + " is not active");
			string method = Word(words, 2);
			string argument = words.Length > 3 ? string.Join(" ", words, 3, words.Length - 3) : null;
			foreach (MonoBehaviour component in go.GetComponents<MonoBehaviour>())
			{
				foreach (MethodInfo info in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
				{
					if (info.Name != method || info.IsSpecialName)
						continue;
					ParameterInfo[] parameters = info.GetParameters();
					if (argument == null && parameters.Length == 0)
					{
						info.Invoke(component, null);
						return true;
					}
					if (argument != null && parameters.Length == 1)
					{
						object value;
						try
						{
							value = Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture);
						}
						catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
						{
							return Fail("call: " + argument + " is not a " + parameters[0].ParameterType.Name);
						}
						info.Invoke(component, new object[] { value });
						return true;
					}
				}
			}
			return Fail("call: " + go.name + " has no method " + method + (argument == null ? "()" : "(arg)"));
		}

		#endregion

		#region show

		/// <summary>
		/// Every object of the loaded scenes, each root followed by its children, in order.
		/// </summary>
		static List<GameObject> Hierarchy()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>(true))
				if (t.parent == null)
					AddTree(t, all);
			return all;
		}

		static void AddTree(Transform t, List<GameObject> all)
		{
			all.Add(t.gameObject);
			for (int i = 0; i < t.childCount; i++)
				AddTree(t.GetChild(i), all);
		}

		/// <summary>
		/// What a player sees now: under each active object (or the named one), its texts, images
		/// (sprite, fill), toggles, buttons, scroll positions, open dialogs and moved UI positions,
		/// indented by depth.
		/// </summary>
		public static string Show(string name = null)
		{
			StringBuilder text = new StringBuilder();
			if (!string.IsNullOrEmpty(name))
			{
				GameObject go = FindObject(name);
				if (go.activeInHierarchy)
					ShowTree(go.transform, 0, text);
				else
					text.Append(go.name).Append("  (inactive)\n");
				return text.ToString();
			}
			text.Append("-- scene ").Append(SceneManager.GetActiveScene().name).Append(" --\n");
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>(true))
				if (t.parent == null)
					ShowTree(t, 0, text);
			return text.ToString();
		}

		/// <summary>
		/// Writes the object if it shows anything (or holds something that does); false if nothing.
		/// </summary>
		static bool ShowTree(Transform t, int depth, StringBuilder text)
		{
			if (!t.gameObject.activeSelf)
				return false;
			int start = text.Length;
			text.Append(' ', depth * 2).Append(t.name);
			bool shown = Describe(t.gameObject, text);
			text.Append('\n');
			bool any = false;
			for (int i = 0; i < t.childCount; i++)
				any |= ShowTree(t.GetChild(i), depth + 1, text);
			if (!shown && !any)
				text.Length = start;
			return shown || any;
		}

		static bool Describe(GameObject go, StringBuilder text)
		{
			int start = text.Length;
			Text label = go.GetComponent<Text>();
			if (label != null && label.text.Length > 0)
				text.Append("  \"").Append(label.text).Append('"');
			Image image = go.GetComponent<Image>();
			if (image != null && image.sprite != null)
				text.Append("  [").Append(image.sprite.name).Append(']');
			if (image != null && image.fillAmount < 1f)
				text.Append("  fill ").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
			Button button = go.GetComponent<Button>();
			if (button != null)
				text.Append(button.interactable ? "  <button>" : "  <button, not interactable>");
			Toggle toggle = go.GetComponent<Toggle>();
			if (toggle != null)
				text.Append(toggle.isOn ? "  [x]" : "  [ ]");
			ScrollRect scroll = go.GetComponent<ScrollRect>();
			if (scroll != null)
				text.Append("  scroll ").Append(scroll.verticalNormalizedPosition.ToString("0.00", CultureInfo.InvariantCulture));
			CoverShooter.AmmoBar ammo = go.GetComponent<CoverShooter.AmmoBar>();
			if (ammo != null && ammo.Name != null && ammo.Name.transform.parent != go.transform)
				text.Append("  gun \"").Append(ammo.Name.text).Append('"');
			Dialog dialog = go.GetComponent<Dialog>();
			if (dialog != null)
				text.Append("  (dialog open)");
			RectTransform rect = go.transform as RectTransform;
			if (rect != null && (Mathf.Abs(rect.localPosition.x) > 0.5f || Mathf.Abs(rect.localPosition.y) > 0.5f))
				text.Append("  at (").Append(rect.localPosition.x.ToString("0", CultureInfo.InvariantCulture))
					.Append(", ").Append(rect.localPosition.y.ToString("0", CultureInfo.InvariantCulture)).Append(')');
			if (rect != null && rect.localEulerAngles.z > 0.5f && rect.localEulerAngles.z < 359.5f)
				text.Append("  turned ").Append(rect.localEulerAngles.z.ToString("0", CultureInfo.InvariantCulture));
			return text.Length > start;
		}

		#endregion
	}
}
