/*
 * Pushes the two HUD slot groups stored in a serialized SOScript onto the AmmoBar components of
 * the objects tagged "Main Gun" and "Secondary Gun". Slot 1 goes to the main bar and slot 2 to the
 * secondary. Start resolves both bars once, then Update copies all ten values every frame, so a
 * value written into the SOScript shows on the HUD on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoverShooter
{
    public class LoadData : MonoBehaviour
    {
        [SerializeField]
        private SOScript so;

        private AmmoBar ammoBar_Main;
        private AmmoBar ammoBar_Sec;

        private GameObject Main;
        private GameObject Secondary;

        void Start()
        {
            Main = GameObject.FindGameObjectWithTag("Main Gun");
            Secondary = GameObject.FindGameObjectWithTag("Secondary Gun");

            // Both tagged objects must exist and carry an AmmoBar when Start runs, because Update
            // uses these references without checking them.
            ammoBar_Main = Main.GetComponent<AmmoBar>();
            ammoBar_Sec = Secondary.GetComponent<AmmoBar>();
        }

        void Update()
        {
            //hud data for main gun
            ammoBar_Main.Target = so.Target1;
            ammoBar_Main.Value = so.value1;
            ammoBar_Main.Name = so.Name1;
            ammoBar_Main.Motor = so.CM1;
            ammoBar_Main.InactiveColor = so.IAC1;
            ammoBar_Main.Icon = so.Icon1;
            ammoBar_Main.HideWhenNone = so.hide1;
            ammoBar_Main.FillRect = so.FR1;
            ammoBar_Main.BackgroundRect = so.BR1;
            ammoBar_Main.ActiveColor = so.AC1;

            //hud data for sec gun
            ammoBar_Sec.Target = so.Target2;
            ammoBar_Sec.Value = so.value2;
            ammoBar_Sec.Name = so.Name2;
            ammoBar_Sec.Motor = so.CM2;
            ammoBar_Sec.InactiveColor = so.IAC2;
            ammoBar_Sec.Icon = so.Icon2;
            ammoBar_Sec.HideWhenNone = so.hide2;
            ammoBar_Sec.FillRect = so.FR2;
            ammoBar_Sec.BackgroundRect = so.BR2;
            ammoBar_Sec.ActiveColor = so.AC2;

        }
    }
}
