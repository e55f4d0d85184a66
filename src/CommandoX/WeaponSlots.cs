namespace CommandoX
{
	/// <summary>
	/// The weapon ids (indexes into WeaponData.weapons) equipped in the two slots. GameData copies
	/// them to and from the save.
	/// </summary>
	public static class WeaponSlots
	{
		public static int slot1EquipedWeaponId = 0;
		public static int slot2EquipedWeaponId = 1;
	}
}
