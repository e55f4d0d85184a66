/*
 * Runs the store screen. Awake finds the child buttons and subscribes to IAP initialization.
 * OnIAPInitialize fills in bonus amounts and localized prices, both in Start and whenever that
 * event fires. Purchase clicks go to IAPManager with OnBuyProduct as the callback; it grants
 * premium mode or the matching salary bonus, then shows the purchase dialog. A finished rewarded
 * ad adds cash and starts the ad cooldown. Salary bonus entries, product ids and buttons are
 * matched by index.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace CommandoX
{
  [AddComponentMenu("CommandoX/GUI/Store Panel")]
  public class StorePanel : DortaTix.Singleton<StorePanel>
  {
    [SerializeField]
    private StorePurchaseDialog _storePurchaseDialog;

    private PremiumModeButton _premiumModeButton;
    private SalaryBonusButton[] _salaryBonusButtons;
    private StoreWatchADButton _StoreWatchADButton;

    protected override void Awake()
    {
      base.Awake();
      // Children are found once. Salary buttons come in hierarchy order, which must match the
      // order of the salaryBonus entries.
      _premiumModeButton = GetComponentInChildren<PremiumModeButton>();
      _salaryBonusButtons = GetComponentsInChildren<SalaryBonusButton>();
      _StoreWatchADButton = GetComponentInChildren<StoreWatchADButton>();

      // Removed in OnDestroy, so a destroyed panel is not called back.
      IAPManager.Instance.event_OnInitialize.AddListener(OnIAPInitialize);
    }

    protected virtual void Start()
    {
      // Filling prices straight away means the display does not depend on the event firing after
      // this panel subscribed.
      OnIAPInitialize();
      _StoreWatchADButton.SetRewardCash(SavegameManager.Instance.userData.storePanelData.watchADBonus);
    }

    protected virtual void OnDestroy()
    {
      // When no IAPManager instance is available, unsubscribing is skipped.
      if (IAPManager.Instance)
      {
        IAPManager.Instance.event_OnInitialize.RemoveListener(OnIAPInitialize);
      }
    }

    public void PremiumModeButtonClick()
    {
      IAPManager.Instance.BuyPremiumMode(OnBuyProduct);
    }

    public void SalaryBonusButtonClick(int buttonId)
    {
      IAPManager.Instance.BuySalaryBonus(buttonId, OnBuyProduct);
    }

    public void CharacterSkinButtonClick(int buttonId)
    {
      SkinsPanel.Instance.OnSkinButtonClick(buttonId);
    }

    public void WatchADButtonClick()
    {
      // Only Finished pays out; Skipped and Failed show a popup, and any other result does
      // nothing.
      ADsManager.Instance.ShowRewardedVideo((ADShowResult result) =>
        {
          if(result == ADShowResult.Finished)
          {
            GameData.Instance.Salary += SavegameManager.Instance.userData.storePanelData.watchADBonus;

            // Cooldown end = now + watchADTimeReset seconds in ticks. With the default 10800 s
            // that is 108,000,000,000 ticks ahead. Local clock ticks are used, matching
            // StoreWatchADButton's checks.
            SavegameManager.Instance.userData.playerData.storeNextWatchADTimeTicks = System.DateTime.Now.Ticks + SavegameManager.Instance.userData.storePanelData.watchADTimeReset * System.TimeSpan.TicksPerSecond;
          }
          else if (result == ADShowResult.Skipped)
          {
            DialogCanvas.Instance.ShowPopupTextDialog("AD Skipped", "Watch complete AD to get reward");
          }
          else if (result == ADShowResult.Failed)
          {
            DialogCanvas.Instance.ShowPopupTextDialog("AD Failed", "AD Failed to load");
          }
        });
    }

    private void OnIAPInitialize()
    {
      _premiumModeButton.SetCost(IAPManager.Instance.GetPremiumModeMetaData().localizedPriceString);

      // Needs at least as many buttons as entries. The "0,0" format groups digits: 5000 shows as
      // "5,000", and a value under 10 gets a leading zero, so 5 shows as "05".
      for (int i = 0; i < SavegameManager.Instance.userData.storePanelData.salaryBonus.Length; i++)
      {
        _salaryBonusButtons[i].SetImage(SavegameManager.Instance.userData.storePanelData.salaryBonus[i].sprite);
        _salaryBonusButtons[i].SetSalary(SavegameManager.Instance.userData.storePanelData.salaryBonus[i].bonus.ToString("0,0"));
      }

      // Prices are assigned by position, so metadata entry i must be the product for button i.
      ProductMetadata[] salaryBonusMetadata =  IAPManager.Instance.GetSalaryBonusProductsMetaData();
      for (int i = 0; i < salaryBonusMetadata.Length; i++)
      {
        _salaryBonusButtons[i].SetCost(salaryBonusMetadata[i].localizedPriceString);
      }
    }

    private void OnBuyProduct(bool success, string productId)
    {
      if (success)
      {
        // The premium id is checked first. Otherwise the id is searched in salaryBonusProductId by
        // index. An unknown id grants nothing but still reaches the dialog.
        if (productId == IAPManager.premiumModeProductId)
        {
          GameData.Instance.PremiumMode = true;
        }
        else
        {
          for (int i = 0; i < SavegameManager.Instance.userData.storePanelData.salaryBonus.Length; i++)
          {
            if (productId == IAPManager.salaryBonusProductId[i])
            {
              GameData.Instance.Salary += SavegameManager.Instance.userData.storePanelData.salaryBonus[i].bonus;
              break;
            }
          }
        }
      }

      // Runs for both outcomes; the dialog only displays the result and grants nothing.
      _storePurchaseDialog.ShowPurchaseDialog(success, productId);
    }
  }
}
