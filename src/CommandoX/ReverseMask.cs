/*
 * Fades a set of mask images between an inactive and an active colour over a rectangle placed on
 * demand. ShowMask can place the rect by world position and size, fit it to a ReverseMaskTarget,
 * or keep its current placement. Every path stores a hide callback, activates the object and
 * starts the fade-in. HideMask fades back to the inactive colour, deactivates the object and then
 * runs the stored callback. _image is tinted only when it has a sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace CommandoX
{
    [Serializable]
    public class ReverseMaskTarget
    {
        public RectTransform target;
        public RectTransform upperSiblingTransform;
        public Sprite maskGraphic;
        /// <summary>
        /// Extra size added to the target's size. It also shifts the rect with the pivot, so the
        /// growth is split evenly on both sides.
        /// </summary>
        public Vector2 offset;
    }

    [AddComponentMenu("CommandoX/ReverseMask")]
    public class ReverseMask : MonoBehaviour
    {
        #region Properties
        public bool IsVisible
        {
            get
            {
                return this.gameObject.activeSelf;
            }
        }
        [SerializeField]
        private RectTransform _rectTransform;
        [SerializeField]
        private Transform _originalParentTransform;
        [SerializeField]
        private Image _image;
        [SerializeField]
        private Image[] _maskImages;
        /// <summary>
        /// Replaced by each ShowMask call and run when the hide fade ends.
        /// </summary>
        private Action _hideCallback;
        [SerializeField]
        private Color _inActiveMaskColor = new Color(0, 0, 0, 0);
        [SerializeField]
        private Color _activeMaskColor = new Color(0, 0, 0, 0.5f);
        /// <summary>
        /// Timer units per unscaled second; 3 gives a fade of about a third of a second.
        /// </summary>
        [SerializeField]
        private float _animationSpeed = 3f;
        #endregion

        /// <summary>
        /// Without a sprite, _image is set to the inactive colour and the fade leaves it there.
        /// </summary>
        public void ShowMask(Vector3 pos, Vector2 sizeDelta, Action hideCallback = null, Sprite maskGraphic = null)
        {
            this._image.sprite = maskGraphic;
            if (!maskGraphic)
            {
                this._image.color = this._inActiveMaskColor;
            }
            this._rectTransform.position = pos;
            this._rectTransform.sizeDelta = sizeDelta;
            this.gameObject.SetActive(true);
            this._hideCallback = hideCallback;
            // The object is activated before the coroutine starts, since Unity cannot start one on
            // an inactive object. StopAllCoroutines cancels a running hide, so it neither
            // deactivates the object nor runs the old callback.
            this.StopAllCoroutines();
            this.StartCoroutine(this.ShowMaskCoroutine());
        }

        public void ShowMask(ReverseMaskTarget reverseMaskTarget, Action hideCallback = null)
        {
            // The rect is parented to the target first, so pivot, local position, rotation and
            // scale are set relative to it.
            this._rectTransform.SetParent(reverseMaskTarget.target);
            this._rectTransform.pivot = reverseMaskTarget.target.pivot;
            // Shifts by offset times (pivot - 0.5) so the added size is shared on both sides.
            // Example: pivot (0, 0) and offset (20, 10) give local position (-10, -5) and a size
            // 20 by 10 larger, which is 10 and 5 extra on each side.
            this._rectTransform.localPosition = Vector3.zero + new Vector3(reverseMaskTarget.offset.x * (this._rectTransform.pivot.x - 0.5f), reverseMaskTarget.offset.y * (this._rectTransform.pivot.y - 0.5f), 0);
            this._rectTransform.localRotation = Quaternion.identity;
            this._rectTransform.localScale = Vector3.one;
            this._rectTransform.sizeDelta = reverseMaskTarget.target.sizeDelta + reverseMaskTarget.offset;

            // It is then reparented, keeping its world placement: right after
            // upperSiblingTransform in drawing order when that is set, otherwise under the
            // original parent.
            if (reverseMaskTarget.upperSiblingTransform)
            {
                this._rectTransform.SetParent(reverseMaskTarget.upperSiblingTransform.parent);
                this._rectTransform.SetSiblingIndex(reverseMaskTarget.upperSiblingTransform.GetSiblingIndex() + 1);
            }
            else
            {
                this._rectTransform.SetParent(this._originalParentTransform);
            }

            // This overload does not move the rect, so the placement set above is kept.
            this.ShowMask(hideCallback, reverseMaskTarget.maskGraphic);
        }

        public void ShowMask(Action hideCallback = null, Sprite maskGraphic = null)
        {
            this._image.sprite = maskGraphic;
            if (!maskGraphic)
            {
                this._image.color = this._inActiveMaskColor;
            }
            this.gameObject.SetActive(true);
            this._hideCallback = hideCallback;
            this.StopAllCoroutines();
            this.StartCoroutine(this.ShowMaskCoroutine());
        }

        public void HideMask()
        {
            // Nothing to fade when already hidden, and in that case the stored callback is not
            // run.
            if (!this.gameObject.activeSelf)
            {
                return;
            }

            this.StopAllCoroutines();
            this.StartCoroutine(this.HideMaskCoroutine());
        }

        /// <summary>
        /// Lerps from the inactive to the active colour. The loop draws once more after timer
        /// reaches 1, so it ends on the exact active colour.
        /// </summary>
        private System.Collections.IEnumerator ShowMaskCoroutine()
        {
            float timer = 0;
            bool continueLoop = true;
            while (continueLoop)
            {
                continueLoop = false;
                Color targetColor = Color.Lerp(this._inActiveMaskColor, this._activeMaskColor, timer);
                if (this._image.sprite)
                {
                    this._image.color = targetColor;
                }

                for (int i = 0; i < this._maskImages.Length; i++)
                {
                    this._maskImages[i].color = targetColor;
                }

                if (timer < 1)
                {
                    timer += Time.unscaledDeltaTime * this._animationSpeed;
                    timer = Mathf.Clamp01(timer);
                    continueLoop = true;
                }
                yield return null;
            }
        }

        private System.Collections.IEnumerator HideMaskCoroutine()
        {
            float timer = 0;
            bool continueLoop = true;
            while (continueLoop)
            {
                continueLoop = false;
                Color targetColor = Color.Lerp(this._activeMaskColor, this._inActiveMaskColor, timer);
                if (this._image.sprite)
                {
                    this._image.color = targetColor;
                }

                for (int i = 0; i < this._maskImages.Length; i++)
                {
                    this._maskImages[i].color = targetColor;
                }

                if (timer < 1)
                {
                    timer += Time.unscaledDeltaTime * this._animationSpeed;
                    timer = Mathf.Clamp01(timer);
                    continueLoop = true;
                }
                yield return null;
            }
            // Deactivation comes before the callback, so IsVisible is already false when the
            // callback runs.
            this.gameObject.SetActive(false);
            if (this._hideCallback != null)
            {
                this._hideCallback();
            }
        }
    }
}
