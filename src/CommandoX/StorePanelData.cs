/*
 * Serializable store settings: the salary bonus packs (sprite and cash amount), the cash given for
 * watching an ad, and the ad cooldown.
 */
using UnityEngine;

namespace CommandoX
{
  [System.Serializable]
  public class StorePanelData
  {
    [System.Serializable]
    public class SalaryBonus
    {
      public Sprite sprite;
      public float bonus;
      /// <summary>
      /// The amount in default float formatting, so 2500 gives "2500".
      /// </summary>
      public string Name { get { return bonus.ToString(); } }
    }
    public SalaryBonus[] salaryBonus = null;

    [System.Serializable]
    public class Combo
    {
    }

    public float watchADBonus = 100.0f;
    /// <summary>
    /// In seconds; StorePanel converts it to ticks with TicksPerSecond.
    /// </summary>
    public int watchADTimeReset = 3600 * 3; // 3hrs
  }
}
