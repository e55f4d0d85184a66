/*
 * Shows the result of a store purchase. A successful salary bonus fills in the matching pack's
 * image and amount, sets the title and opens the dialog. A successful premium purchase opens
 * nothing here. A failure opens a generic popup with no message.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace CommandoX
{
  [AddComponentMenu("CommandoX/StorePurchaseDialog")]
  public class StorePurchaseDialog : MonoBehaviour
  {
    [SerializeField]
    private DortaTix.Dialog _dialog;

    [SerializeField]
    private Image _cashImage;

    [SerializeField]
    private Text _titleText;

    [SerializeField]
    private Text _cashText;

    public void ShowPurchaseDialog(bool success, string productId)
    {
      if (success)
      {
        // Give reward in another class in response to PremiumButton click.

        if (productId == IAPManager.premiumModeProductId)
        {
        }
        else
        {
          // Entry i pairs with salaryBonusProductId[i]. If no id matches, the image and amount
          // keep their previous values, but the title is still set and the dialog still opens.
          for (int i = 0; i < SavegameManager.Instance.userData.storePanelData.salaryBonus.Length; i++)
          {
            if (productId == IAPManager.salaryBonusProductId[i])
            {
              _cashImage.sprite = SavegameManager.Instance.userData.storePanelData.salaryBonus[i].sprite;
              _cashText.text = SavegameManager.Instance.userData.storePanelData.salaryBonus[i].bonus.ToString("0,0");
            }
          }

          _titleText.text = "Salary Bonus Purchased";
          _dialog.OpenDialog();
        }
      }
      else
      {
        DialogCanvas.Instance.ShowPopupTextDialog("Purchase Failed", string.Empty);
      }
    }
  }
}
