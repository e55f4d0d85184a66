// Stand-in for the game engine's Selectable, Button, Toggle and ToggleGroup: interactable state and click events.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		[SerializeField] bool _interactable = true;

		public bool interactable { get { return _interactable; } set { _interactable = value; } }

		// Whether a pointer click reaches it now: active, enabled and interactable.
		internal bool Clickable { get { return _interactable && isActiveAndEnabled; } }
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent _onClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return _onClick; } set { _onClick = value; } }

		/// <summary>Stand-in only: a player's click (tap); invokes onClick if it reaches the button. Returns whether it did.</summary>
		public bool Click()
		{
			if (!Clickable) return false;
			_onClick.Invoke();
			return true;
		}
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] bool _isOn;
		[SerializeField] ToggleGroup _group;
		[SerializeField] ToggleEvent _onValueChanged = new ToggleEvent();

		public ToggleEvent onValueChanged { get { return _onValueChanged; } set { _onValueChanged = value; } }
		public ToggleGroup group { get { return _group; } set { _group = value; if (_isOn && InGroup) _group.NotifyToggleOn(this); } }

		/// <summary>Setting a new value invokes onValueChanged; turning on turns the rest of an active group off,
		/// and the last one on in a group stays on (no group here allows all off).</summary>
		public bool isOn
		{
			get { return _isOn; }
			set
			{
				if (!value && InGroup && !_group.AnyOtherOn(this)) value = true;
				if (value == _isOn) return;
				_isOn = value;
				if (value && InGroup) _group.NotifyToggleOn(this);
				_onValueChanged.Invoke(value);
			}
		}

		bool InGroup { get { return _group && _group.isActiveAndEnabled && isActiveAndEnabled; } }

		/// <summary>Stand-in only: a player's click (tap) flips it if it reaches the toggle. Returns whether it did.</summary>
		public bool Click()
		{
			if (!Clickable) return false;
			isOn = !isOn;
			return true;
		}
	}

	public class ToggleGroup : MonoBehaviour
	{
		// The group's members are the active toggles that name it.
		Toggle[] Members() { return Array.FindAll(FindObjectsOfType<Toggle>(), t => t.group == this && t.isActiveAndEnabled); }

		internal bool AnyOtherOn(Toggle toggle) { return Array.Exists(Members(), t => t != toggle && t.isOn); }

		internal void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle t in Members())
				if (t != toggle) t.isOn = false;
		}
	}
}
