/*
 * Sprint toggle button. Click asks the injected InputController to toggle sprint and shows the
 * selected sprite when Sprint() returns true, otherwise the normal sprite. The Image is cached in
 * Awake, and RequireComponent ensures there is one.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace CommandoX
{
  [AddComponentMenu("CommandoX/GUI/Sprint Button"), RequireComponent(typeof(Image))]
  public class SprintButton : MonoBehaviour
  {
    [Inject, SerializeField]
    private InputController _inputController;

    [SerializeField]
    private Sprite _nonSelectedSprite;

    [SerializeField]
    private Sprite _selectedSprite;

    private Image _image;

    private void Awake()
    {
      _image = GetComponent<Image>();
    }

    public void Click()
    {
      // If no controller was injected or assigned, clicks do nothing and the sprite stays as it
      // is.
      if (_inputController)
      {
        if (_inputController.Sprint())
        {
          _image.sprite = _selectedSprite;
        }
        else
        {
          _image.sprite = _nonSelectedSprite;
        }
      }
    }
  }
}
