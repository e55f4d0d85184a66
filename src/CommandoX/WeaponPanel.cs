using UnityEngine;
using UnityEngine.UI;

namespace CommandoX
{
  /// <summary>
  /// The weapons page. A click selects a weapon; a locked one is then bought with salary, an
  /// owned one is equipped in slot 1, pushing the previous slot 1 weapon to slot 2.
  /// </summary>
  [AddComponentMenu("CommandoX/GUI/Weapon Panel")]
  public class WeaponPanel : DortaTix.Singleton<WeaponPanel>
  {
    [SerializeField]
    private RectTransform _weaponButtonsContainer;

    private WeaponButton[] _weaponButtons;
    private int _selectedWeapon;

    private void Start()
    {
      // The first child WeaponButton is a template. It is cloned per weapon, measured, then destroyed.
      WeaponButton weaponButton = GetComponentInChildren<WeaponButton>();
      WeaponData.Weapon[] weapons = SavegameManager.Instance.userData.weaponData.weapons;
      _weaponButtons = new WeaponButton[weapons.Length];

      for (int i = 0; i < _weaponButtons.Length; i++)
      {
        GameObject weaponButtonGameObject = GameObject.Instantiate(weaponButton.gameObject, weaponButton.transform.parent);

        _weaponButtons[i] = weaponButtonGameObject.GetComponent<WeaponButton>();

        // A per-iteration copy, so each listener captures its own index.
        int buttonId = i;
        weaponButtonGameObject.GetComponent<Button>().onClick.AddListener(() => { _weaponButtons[buttonId].Click(buttonId); });

        _weaponButtons[i].SetSprite(weapons[i].sprite);
        _weaponButtons[i].SetName(weapons[i].name);
        _weaponButtons[i].SetType(weapons[i].type);
        _weaponButtons[i].SetCost(weapons[i].cost);
        _weaponButtons[i].SetNewIcon(false);
      }

      // Container height as in SkinsPanel: rows * cell height + padding + spacing between rows.
      Vector2 size = _weaponButtonsContainer.sizeDelta;
      GridLayoutGroup gridLayout = _weaponButtonsContainer.GetComponent<GridLayoutGroup>();
      int rows = Mathf.CeilToInt(_weaponButtons.Length / (float)gridLayout.constraintCount);
      size.y = (rows * weaponButton.GetComponent<RectTransform>().sizeDelta.y) + gridLayout.padding.top + gridLayout.padding.bottom + (gridLayout.spacing.y * (rows - 1));
      _weaponButtonsContainer.sizeDelta = size;

      GameObject.Destroy(weaponButton.gameObject);

      _selectedWeapon = WeaponSlots.slot1EquipedWeaponId;
      UpdateWeaponsDisplay();
    }

    /// <summary>
    /// weaponId is the weapon's index in WeaponData.weapons. A weapon already in a slot keeps it.
    /// </summary>
    public void SetActiveWeapon(int weaponId)
    {
      WeaponData.Weapon weapon = SavegameManager.Instance.userData.weaponData.weapons[weaponId];
      _selectedWeapon = weaponId;

      if (weapon.locked)
      {
        if (GameData.Instance.Salary >= weapon.cost)
        {
          GameData.Instance.Salary -= weapon.cost;
          weapon.locked = false;
        }
        else
        {
          DialogCanvas.Instance.ShowPopupTextDialog(weapon.name, "You don't have enough cash to purchase this weapon");
        }
      }
      else if (weaponId != WeaponSlots.slot1EquipedWeaponId && weaponId != WeaponSlots.slot2EquipedWeaponId)
      {
        WeaponSlots.slot2EquipedWeaponId = WeaponSlots.slot1EquipedWeaponId;
        WeaponSlots.slot1EquipedWeaponId = weaponId;
      }

      UpdateWeaponsDisplay();
    }

    private void UpdateWeaponsDisplay()
    {
      for (int i = 0; i < _weaponButtons.Length; i++)
      {
        _weaponButtons[i].SetLock(SavegameManager.Instance.userData.weaponData.weapons[i].locked);
        _weaponButtons[i].SetSelected(i == _selectedWeapon);
        // Slot 1 wins when both slots hold the same weapon.
        if (i == WeaponSlots.slot1EquipedWeaponId)
          _weaponButtons[i].SetEquiped(1);
        else if (i == WeaponSlots.slot2EquipedWeaponId)
          _weaponButtons[i].SetEquiped(2);
        else
          _weaponButtons[i].SetEquiped(0);
      }
    }
  }
}
