using UnityEngine;
using UnityEngine.UI;

namespace CommandoX
{
    [RequireComponent(typeof(Image))]
    [AddComponentMenu("CommandoX/GUI/Crouch Button")]
    /// <summary>
    /// Crouch Button object used to implement crouch functionality of the Character.
    /// </summary>
    public class CrouchButton : MonoBehaviour
    {
        [Zenject.Inject][SerializeField]
        private InputController _inputController;             //Reference to InputController used for crouching

        [SerializeField]
        private Sprite _nonSelectedSprite;          //Non selected sprite state
        [SerializeField]
        private Sprite _selectedSprite;             //Selected sprite state
        private Image _image;

        private void Awake()
        {
            _image = GetComponent<Image>();
        }

        public void Click()
        {
            // Null when it is neither injected nor assigned in the inspector; the click is then
            // ignored and the sprite stays as it is.
            if(_inputController)
            {
                // The sprite follows the value Crouch() returns: true shows the selected sprite.
                if (_inputController.Crouch())
                    _image.sprite = _selectedSprite;
                else
                    _image.sprite = _nonSelectedSprite;
            }
        }
    }
}
