/*
 * Copies the HUD settings of one of six tagged guns' AmmoBar components into one of two numbered
 * slot groups on a serialized SOScript, alternating slots from one save to the next. Start finds
 * the six gun objects by tag. Each Save_Gun method then reads its gun's AmmoBar, writes ten values
 * into the slot chosen by nextSlot and flips nextSlot. The slot-1 fields (Target1, value1 and the
 * rest) and the slot-2 fields are the same SOScript fields that LoadData reads each frame for the
 * main and secondary HUD bars.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoverShooter
{
    public class SaveData : MonoBehaviour
    {
        [SerializeField]
        private SOScript so;
        /// <summary>
        /// Scratch reference that every Save_Gun method reassigns before use; it carries nothing
        /// from one call to the next that matters.
        /// </summary>
        private AmmoBar ammoBar;

        /// <summary>
        /// Each tag must resolve to an object when Start runs, since the matching Save_Gun method
        /// calls GetComponent on this reference without checking it.
        /// </summary>
        private GameObject Gun1;
        private GameObject Gun2;
        private GameObject Gun3;
        private GameObject Gun4;
        private GameObject Gun5;
        private GameObject Gun6;

        /// <summary>
        /// Which slot group the next save writes, 1 or 2. Every save flips it, so saves alternate.
        /// For example, Save_Gun4 fills slot 1, Save_Gun2 then fills slot 2, and a following
        /// Save_Gun6 overwrites slot 1. Any other value makes every save write nothing.
        /// </summary>
        private int nextSlot;

        void Start()
        {
            // Starting at 1 makes the first save after Start land in slot 1, the group LoadData
            // shows on the main gun bar.
            nextSlot = 1;
            Gun1 = GameObject.FindGameObjectWithTag("Gun1");
            Gun2 = GameObject.FindGameObjectWithTag("Gun2");
            Gun3 = GameObject.FindGameObjectWithTag("Gun3");
            Gun4 = GameObject.FindGameObjectWithTag("Gun4");
            Gun5 = GameObject.FindGameObjectWithTag("Gun5");
            Gun6 = GameObject.FindGameObjectWithTag("Gun6");
        }

        /// <summary>
        /// The two branches differ only in the suffix of the SOScript fields written and in the
        /// value nextSlot is flipped to.
        /// </summary>
        void Save_Gun1()
        {
            // Looked up on each call rather than cached, so the AmmoBar's values at the moment of
            // saving are the ones copied.
            ammoBar = Gun1.GetComponent<AmmoBar>();

            // The else on the next branch matters: this branch sets nextSlot to 2, and a plain
            // second if would then copy the same gun into slot 2 during the same call.
            if (nextSlot == 1)
            {
                so.Target1 = ammoBar.Target;
                so.Name1 = ammoBar.Name;
                so.Icon1 = ammoBar.Icon;
                so.IAC1 = ammoBar.InactiveColor;
                so.hide1 = ammoBar.HideWhenNone;
                so.FR1 = ammoBar.FillRect;
                so.CM1 = ammoBar.Motor;
                so.BR1 = ammoBar.BackgroundRect;
                so.AC1 = ammoBar.ActiveColor;
                so.value1 = ammoBar.Value;
                // Flipping only after the copy keeps this call in slot 1 and sends the next save,
                // from any gun, to slot 2.
                nextSlot = 2;
            }

            else if (nextSlot == 2)
            {
                so.Target2 = ammoBar.Target;
                so.Name2 = ammoBar.Name;
                so.Icon2 = ammoBar.Icon;
                so.IAC2 = ammoBar.InactiveColor;
                so.hide2 = ammoBar.HideWhenNone;
                so.FR2 = ammoBar.FillRect;
                so.CM2 = ammoBar.Motor;
                so.BR2 = ammoBar.BackgroundRect;
                so.AC2 = ammoBar.ActiveColor;
                so.value2 = ammoBar.Value;
                // Flipping back to 1 means a third save overwrites the slot-1 data from two saves
                // earlier.
                nextSlot = 1;
            }
        }

        /// <summary>
        /// Same copy for the Gun2-tagged object. All six methods share nextSlot, so the slot a gun
        /// lands in depends on how many saves came before, not on which gun it is.
        /// </summary>
        void Save_Gun2()
        {
            ammoBar = Gun2.GetComponent<AmmoBar>();

            if (nextSlot == 1)
            {
                so.Target1 = ammoBar.Target;
                so.Name1 = ammoBar.Name;
                so.Icon1 = ammoBar.Icon;
                so.IAC1 = ammoBar.InactiveColor;
                so.hide1 = ammoBar.HideWhenNone;
                so.FR1 = ammoBar.FillRect;
                so.CM1 = ammoBar.Motor;
                so.BR1 = ammoBar.BackgroundRect;
                so.AC1 = ammoBar.ActiveColor;
                so.value1 = ammoBar.Value;
                nextSlot = 2;
            }

            else if (nextSlot == 2)
            {
                so.Target2 = ammoBar.Target;
                so.Name2 = ammoBar.Name;
                so.Icon2 = ammoBar.Icon;
                so.IAC2 = ammoBar.InactiveColor;
                so.hide2 = ammoBar.HideWhenNone;
                so.FR2 = ammoBar.FillRect;
                so.CM2 = ammoBar.Motor;
                so.BR2 = ammoBar.BackgroundRect;
                so.AC2 = ammoBar.ActiveColor;
                so.value2 = ammoBar.Value;
                nextSlot = 1;
            }
        }

        /// <summary>
        /// Gun3 variant. A change to the set of copied fields has to be made in all six methods and
        /// matched in LoadData.Update before it reaches the HUD.
        /// </summary>
        void Save_Gun3()
        {
            ammoBar = Gun3.GetComponent<AmmoBar>();

            if (nextSlot == 1)
            {
                so.Target1 = ammoBar.Target;
                so.Name1 = ammoBar.Name;
                so.Icon1 = ammoBar.Icon;
                so.IAC1 = ammoBar.InactiveColor;
                so.hide1 = ammoBar.HideWhenNone;
                so.FR1 = ammoBar.FillRect;
                so.CM1 = ammoBar.Motor;
                so.BR1 = ammoBar.BackgroundRect;
                so.AC1 = ammoBar.ActiveColor;
                so.value1 = ammoBar.Value;
                nextSlot = 2;
            }

            else if (nextSlot == 2)
            {
                so.Target2 = ammoBar.Target;
                so.Name2 = ammoBar.Name;
                so.Icon2 = ammoBar.Icon;
                so.IAC2 = ammoBar.InactiveColor;
                so.hide2 = ammoBar.HideWhenNone;
                so.FR2 = ammoBar.FillRect;
                so.CM2 = ammoBar.Motor;
                so.BR2 = ammoBar.BackgroundRect;
                so.AC2 = ammoBar.ActiveColor;
                so.value2 = ammoBar.Value;
                nextSlot = 1;
            }
        }

        /// <summary>
        /// Gun4 variant; saving the same gun twice in a row fills both slots with its values.
        /// </summary>
        void Save_Gun4()
        {
            ammoBar = Gun4.GetComponent<AmmoBar>();

            if (nextSlot == 1)
            {
                so.Target1 = ammoBar.Target;
                so.Name1 = ammoBar.Name;
                so.Icon1 = ammoBar.Icon;
                so.IAC1 = ammoBar.InactiveColor;
                so.hide1 = ammoBar.HideWhenNone;
                so.FR1 = ammoBar.FillRect;
                so.CM1 = ammoBar.Motor;
                so.BR1 = ammoBar.BackgroundRect;
                so.AC1 = ammoBar.ActiveColor;
                so.value1 = ammoBar.Value;
                nextSlot = 2;
            }

            else if (nextSlot == 2)
            {
                so.Target2 = ammoBar.Target;
                so.Name2 = ammoBar.Name;
                so.Icon2 = ammoBar.Icon;
                so.IAC2 = ammoBar.InactiveColor;
                so.hide2 = ammoBar.HideWhenNone;
                so.FR2 = ammoBar.FillRect;
                so.CM2 = ammoBar.Motor;
                so.BR2 = ammoBar.BackgroundRect;
                so.AC2 = ammoBar.ActiveColor;
                so.value2 = ammoBar.Value;
                nextSlot = 1;
            }
        }

        /// <summary>
        /// Gun5 variant; an odd number of saves since Start leaves nextSlot at 2.
        /// </summary>
        void Save_Gun5()
        {
            ammoBar = Gun5.GetComponent<AmmoBar>();

            if (nextSlot == 1)
            {
                so.Target1 = ammoBar.Target;
                so.Name1 = ammoBar.Name;
                so.Icon1 = ammoBar.Icon;
                so.IAC1 = ammoBar.InactiveColor;
                so.hide1 = ammoBar.HideWhenNone;
                so.FR1 = ammoBar.FillRect;
                so.CM1 = ammoBar.Motor;
                so.BR1 = ammoBar.BackgroundRect;
                so.AC1 = ammoBar.ActiveColor;
                so.value1 = ammoBar.Value;
                nextSlot = 2;
            }

            else if (nextSlot == 2)
            {
                so.Target2 = ammoBar.Target;
                so.Name2 = ammoBar.Name;
                so.Icon2 = ammoBar.Icon;
                so.IAC2 = ammoBar.InactiveColor;
                so.hide2 = ammoBar.HideWhenNone;
                so.FR2 = ammoBar.FillRect;
                so.CM2 = ammoBar.Motor;
                so.BR2 = ammoBar.BackgroundRect;
                so.AC2 = ammoBar.ActiveColor;
                so.value2 = ammoBar.Value;
                nextSlot = 1;
            }
        }

        /// <summary>
        /// Gun6 variant, with the same slot alternation as the other five.
        /// </summary>
        void Save_Gun6()
        {
            ammoBar = Gun6.GetComponent<AmmoBar>();

            if (nextSlot == 1)
            {
                so.Target1 = ammoBar.Target;
                so.Name1 = ammoBar.Name;
                so.Icon1 = ammoBar.Icon;
                so.IAC1 = ammoBar.InactiveColor;
                so.hide1 = ammoBar.HideWhenNone;
                so.FR1 = ammoBar.FillRect;
                so.CM1 = ammoBar.Motor;
                so.BR1 = ammoBar.BackgroundRect;
                so.AC1 = ammoBar.ActiveColor;
                so.value1 = ammoBar.Value;
                nextSlot = 2;
            }

            else if (nextSlot == 2)
            {
                so.Target2 = ammoBar.Target;
                so.Name2 = ammoBar.Name;
                so.Icon2 = ammoBar.Icon;
                so.IAC2 = ammoBar.InactiveColor;
                so.hide2 = ammoBar.HideWhenNone;
                so.FR2 = ammoBar.FillRect;
                so.CM2 = ammoBar.Motor;
                so.BR2 = ammoBar.BackgroundRect;
                so.AC2 = ammoBar.ActiveColor;
                so.value2 = ammoBar.Value;
                nextSlot = 1;
            }
        }
    }
}
