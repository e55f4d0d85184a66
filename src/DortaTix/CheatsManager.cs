using UnityEngine;
using CommandoX;

namespace DortaTix
{
	/// <summary>
	/// Turns a typed cheat code into one of the static Cheats calls. Codes are not case sensitive.
	/// </summary>
	[AddComponentMenu("DortaTix/Utilities/General/Cheats Manager")]
	public class CheatsManager : Singleton<CheatsManager>
	{
		public void ApplyCheat(string code)
		{
			switch (code.Trim().ToLowerInvariant())
			{
				case "cash":
					Cheats.AddCurrency();
					break;
				case "lakh":
					Cheats.AddCurrencyLakh();
					break;
				case "god":
					Cheats.TogglePlayerImortalStatus();
					break;
				case "enemygod":
					Cheats.ToggleAllEnemiesImortalStatus();
					break;
				default:
					Debug.Log("Unknown cheat code: " + code);
					return;
			}
			Debug.Log("Cheat applied: " + code);
		}
	}
}
