/*
 * Displays one skin tile. Each setter pushes a value into one Image, Text or icon child. Click
 * passes the tile's index to the SkinsPanel singleton, which decides whether to buy or select the
 * skin. The tile keeps no state of its own; SkinsPanel drives all of it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CommandoX
{
  [AddComponentMenu("CommandoX/SkinButton")]
  public class SkinButton : MonoBehaviour
  {
    [SerializeField]
    private Image _selectionImage;
    [SerializeField]
    private Image _skinImage;
    [SerializeField]
    private Image _characterImage;
    [SerializeField]
    private Text _skinNameText;
    [SerializeField]
    private Text _starsRequiredText;
    [SerializeField]
    private Image _buyCashImage;
    [SerializeField]
    private Text _buyCostText;
    [SerializeField]
    private GameObject _newIcon;
    [SerializeField]
    private GameObject _ownedIcon;

    /// <summary>
    /// The index is supplied by the caller; SkinsPanel's listener passes the tile's position in the
    /// skins array.
    /// </summary>
    public void Click(int buttonId)
    {
      SkinsPanel.Instance.OnSkinButtonClick(buttonId);
    }

    public void SetSelected(bool selection)
    {
      _selectionImage.gameObject.SetActive(selection);
    }

    public void SetSkinImage(Sprite skin)
    {
      _skinImage.sprite = skin;
    }

    public void SetSkinName(string name)
    {
      _skinNameText.text = name;
    }

    public void SetCharacterImage(Sprite sprite)
    {
      _characterImage.sprite = sprite;
    }

    public void SetRequiredStars(int stars)
    {
      _starsRequiredText.text = stars.ToString();
    }

    /// <summary>
    /// The cost is floored and then grouped with separators: 1234.9 shows as "1,234". The "#,#"
    /// format turns 0 into an empty string, so a free skin shows no number.
    /// </summary>
    public void SetBuyCost(float cost)
    {
      _buyCostText.text = Mathf.FloorToInt(cost).ToString("#,#");
    }

    /// <summary>
    /// The price image and cost text show together only while locked, and the owned icon only while
    /// unlocked, so exactly one of the two states is visible.
    /// </summary>
    public void SetLocked(bool locked)
    {
      if (locked)
      {
        _buyCashImage.gameObject.SetActive(true);
        _buyCostText.gameObject.SetActive(true);
        _ownedIcon.SetActive(false);
      }
      else
      {
        _buyCashImage.gameObject.SetActive(false);
        _buyCostText.gameObject.SetActive(false);
        _ownedIcon.SetActive(true);
      }
    }

    public void SetAsNew(bool newSkin)
    {
      _newIcon.SetActive(newSkin);
    }
  }
}
