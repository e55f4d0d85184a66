/*
 * Drives the player's health bar and a red low-health overlay from an injected CharacterHealth.
 * Each frame the fill shows the health fraction, while the overlay alpha rises with missing health
 * and flashes briefly after damage.
 */
using UnityEngine;
using UnityEngine.UI;
using CoverShooter;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/GUI/Health Bar")]
    /// <summary>
    /// Health Bar object used to implement HUD health bar.
    /// </summary>
    public class HealthBar : MonoBehaviour
    {
        [SerializeField]
        private Image _healthImageFill;
        [SerializeField]
        private Image _lowHealthRedOverlay;

        [SerializeField]
        private CharacterHealth _characterHealth;

        private float _fillAmount;
        private float _previousHealth;
        private float _deltaHealth;

        [Zenject.Inject]
        public void Construct(CharacterHealth characterHealth)
        {
            _characterHealth = characterHealth;
        }
        void Start()
        {
            _previousHealth = _characterHealth.MaxHealth;
        }

        void Update()
        {
            if (_characterHealth == null)
                return;

            _fillAmount = _characterHealth.Health / _characterHealth.MaxHealth;
            _healthImageFill.fillAmount = _fillAmount;

            // Maps missing health to overlay strength: below 0.4 gives 0, above 0.7 gives 1, and
            // values in between scale linearly; the result is then squared. Example: 55% missing
            // gives (0.55-0.4)/0.3 = 0.5, which squares to 0.25.
            _fillAmount = 1 - _fillAmount;
            if (_fillAmount > 0.7f)
                _fillAmount = 1;
            else if (_fillAmount < 0.4f)
                _fillAmount = 0;
            else
            {
                _fillAmount -= 0.4f;
                _fillAmount /= 0.3f;
            }
            _fillAmount = _fillAmount * _fillAmount;


            if (_characterHealth.Health != _previousHealth)
            {
                // Damage taken, capped at 30, adds a flash of delta/10 to the alpha that decays at
                // 40 per second. Healing clamps the delta to 0 and adds no flash.
                _deltaHealth = Mathf.Clamp(_previousHealth - _characterHealth.Health, 0, 30);
                _previousHealth = _characterHealth.Health;
            }
            if (_deltaHealth > 0)
            {
                _deltaHealth -= Time.unscaledDeltaTime * 40;
                _fillAmount += _deltaHealth / 10;
            }


            _lowHealthRedOverlay.color = new Color(1, 1, 1, Mathf.Clamp01(_fillAmount));
        }
    }
}
