using UnityEngine;

namespace CommandoX
{
	[System.Serializable]
	public class WeaponData
	{
		[System.Serializable]
		public class Weapon
		{
			public string name;
			public Sprite sprite;
			/// <summary>
			/// Shown under the name, e.g. "Assault Rifle".
			/// </summary>
			public string type;
			public float cost;
			/// <summary>
			/// Weapons start locked until bought.
			/// </summary>
			public bool locked = true;
		}

		public Weapon[] weapons;
	}
}
