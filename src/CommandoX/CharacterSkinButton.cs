using UnityEngine;
using UnityEngine.UI;
using DortaTix;

namespace CommandoX
{
    /// <summary>
    /// The cost label is the first Text found on this object or its children, so no other Text may
    /// come before it in the hierarchy.
    /// </summary>
    [AddComponentMenu("CommandoX/GUI/Character Skin Button")]
    [RequireComponent(typeof(Button))]
    public class CharacterSkinButton : MonoBehaviour
    {
        private Button _button;
        private Text _costText;

        private void Awake()
        {
            FindAndAssignFields();
        }

        /// <summary>
        /// Sets the skin cost (for display purposes).
        /// </summary>
        public void SetCost(float cost)
        {
            // Uses the default float formatting, so a cost of 150 shows as "150" and 1.5 as "1.5".
            _costText.text = string.Empty + cost;
        }

        /// <summary>
        /// Passes the character skin selection to the store panel.
        /// </summary>
        public void Click(int buttonId)
        {
            Singleton<StorePanel>.Instance.CharacterSkinButtonClick(buttonId);
        }

        private void FindAndAssignFields()
        {
            _button = GetComponent<Button>();
            _costText = GetComponentInChildren<Text>();
        }
    }
}
