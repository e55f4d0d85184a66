/*
 * Applies the saved active skin at Awake. The same skin index picks one material from _bodyMats
 * for every body renderer and one from _bodyHeadMats for every head renderer.
 */
using UnityEngine;
using DortaTix;
using GameDataEditor;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/Character/Character Skin")]
    public class CharacterSkin : MonoBehaviour
    {
        [SerializeField]
        Renderer[] _bodyMatRenderers;
        [SerializeField]
        Renderer[] _bodyHeadMatRenderers;
        [SerializeField]
        Material[] _bodyMats;
        [SerializeField]
        Material[] _bodyHeadMats;

		void Awake ()
		{
			SetSkin ();
		}

		void SetSkin ()
		{
			for (int i = 0; i < _bodyMatRenderers.Length; i++) {
				// The skin index must be valid for both material arrays, or an
				// IndexOutOfRangeException is thrown. sharedMaterial assigns the asset directly
				// instead of creating a per-renderer copy.
				_bodyMatRenderers [i].sharedMaterial = _bodyMats [Singleton<SavegameManager>.Instance.userData.skinsData.activeSkin];
			}

			for (int i = 0; i < _bodyHeadMatRenderers.Length; i++) {
				_bodyHeadMatRenderers [i].sharedMaterial = _bodyHeadMats [Singleton<SavegameManager>.Instance.userData.skinsData.activeSkin];
			}
		}
	}
}
