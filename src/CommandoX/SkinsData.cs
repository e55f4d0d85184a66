/*
 * Saved skin data: each skin's display assets, star requirement, price and locked flag, plus the
 * index of the skin in use.
 */
using UnityEngine;

namespace CommandoX
{
  [System.Serializable]
  public class SkinsData
  {
    [System.Serializable]
    public class Skin
    {
      public string name;
      public Sprite sprite;
      public Sprite characterSprite;
      public int starsRequired;
      public float cost;
      /// <summary>
      /// A new entry starts locked until it is bought.
      /// </summary>
      public bool locked = true;
    }

    public Skin[] skins;
    /// <summary>
    /// Used directly as an index into skins, so it must stay in range.
    /// </summary>
    public int activeSkin;
  }
}
