/*
 * Displays one weapon tile. The setters update the image, name, type, cost, the locked or owned
 * state, the new icon and the equipped badge. Click passes weaponId to
 * WeaponPanel.SetActiveWeapon, which handles selection. The tile keeps no state of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CommandoX
{
  [AddComponentMenu("CommandoX/GUI/Weapon Button"), RequireComponent(typeof(Button))]
  public class WeaponButton : MonoBehaviour
  {
    [SerializeField]
    private Button _button;

    [SerializeField]
    private GameObject _selectionImage;

    [SerializeField]
    private Image _weaponImage;

    [SerializeField]
    private Text _nameText;

    [SerializeField]
    private Text _typeText;

    [SerializeField]
    private GameObject _costIcon;

    [SerializeField]
    private Text _costText;

    [SerializeField]
    private GameObject _lockIcon;

    [SerializeField]
    private GameObject _newIcon;

    [SerializeField]
    private GameObject _equipedIcon;

    [SerializeField]
    private Text _equipedText;

    [SerializeField]
    private GameObject _ownedText;

    public void SetSprite(Sprite sprite)
    {
      _weaponImage.sprite = sprite;
    }

    public void SetName(string name)
    {
      _nameText.text = name;
    }

    public void SetType(string type)
    {
      _typeText.text = type;
    }

    /// <summary>
    /// A positive cost uses default float text, so 1500 shows "1500" with no separators. Zero or a
    /// negative cost shows "--".
    /// </summary>
    public void SetCost(float cost)
    {
      if (cost > 0.0f)
      {
        _costText.text = "" + cost;
      }
      else
      {
        _costText.text = "--";
      }
    }

    /// <summary>
    /// weaponId comes from the caller, so it must match the index WeaponPanel expects.
    /// </summary>
    public void Click(int weaponId)
    {
      WeaponPanel.Instance.SetActiveWeapon(weaponId);
    }

    public void SetSelected(bool selected)
    {
      _selectionImage.SetActive(selected);
    }

    /// <summary>
    /// The lock icon follows the flag. Locked shows the cost icon and text; unlocked shows the
    /// owned text instead, so only one of the two is ever visible.
    /// </summary>
    public void SetLock(bool locked)
    {
      _lockIcon.SetActive(locked);

      if (locked)
      {
        _costIcon.gameObject.SetActive(true);
        _costText.gameObject.SetActive(true);
        _ownedText.SetActive(false);
      }
      else
      {
        _costIcon.gameObject.SetActive(false);
        _costText.gameObject.SetActive(false);
        _ownedText.SetActive(true);
      }
    }

    public void SetNewIcon(bool newWeapon)
    {
      _newIcon.SetActive(newWeapon);
    }

    /// <summary>
    /// Sets the equiped.
    /// </summary>
    /// <param name="slot">Non selected = 0, selected slot 1 = 1, selected slot 2 = 2.</param>
    public void SetEquiped(int slot)
    {
      // Only slots 1 and 2 show the badge, labelled "E1" or "E2". Any other value hides it and
      // leaves the old text in place.
      if (slot == 1)
      {
        _equipedText.text = "E1";
        _equipedIcon.SetActive(true);
      }
      else if (slot == 2)
      {
        _equipedText.text = "E2";
        _equipedIcon.SetActive(true);
      }
      else
      {
        _equipedIcon.SetActive(false);
      }
    }
  }
}
