// Stand-in for the character package's AmmoBar HUD widget: only the settings that SaveData and LoadData copy.
using UnityEngine;
using UnityEngine.UI;

namespace CoverShooter
{
    public class AmmoBar : MonoBehaviour
    {
        public Gun Target;
        public CharacterMotor Motor;
        public float Value = 1f;
        public bool HideWhenNone;
        public RectTransform BackgroundRect;
        public RectTransform FillRect;
        public RectTransform Icon;
        public Text Name;
        public Color ActiveColor = Color.white;
        public Color InactiveColor = Color.gray;
    }
}
