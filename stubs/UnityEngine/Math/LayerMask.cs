// Stand-in for the game engine's LayerMask: a bit mask of the 32 layers, convertible from and to int.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		[SerializeField] int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int mask) { LayerMask m = default(LayerMask); m.m_Mask = mask; return m; }
	}
}
