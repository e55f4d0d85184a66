/*
 * A door that slides between two local positions set in the editor. Open and Close each stop any
 * running motion and start a coroutine that moves toward the target at _moveValue units per second
 * for two seconds. IsOpen compares the current position with the open one.
 */
using System.Collections;
using UnityEngine;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/General/Door/Sliding Door")]
    public class SlidingDoor : Door
    {
        /// <summary>
        /// The context menu copies the current local position into this field.
        /// </summary>
        [ContextMenuItem ("Get from transform", "GetClosedPosition")]
        [SerializeField] Vector3 _closePosition;
        [ContextMenuItem ("Get from transform", "GetOpenPosition")]
        [SerializeField] Vector3 _openPosition;
        Coroutine _doorTransformCoroutine;
        /// <summary>
        /// The open-to-close distance, set in Start and used as units per second, so a full slide
        /// takes about one second.
        /// </summary>
        float _moveValue;

        public override bool IsOpen
        {
            get
            {
                // Open means within half the slide of the open position; with a 4 unit slide,
                // anything within 2 units counts. Before Start, _moveValue is 0 and this is always
                // false.
                return ((transform.localPosition - _openPosition).magnitude < _moveValue * 0.5f);
            }
        }

        void Start()
        {
            _moveValue = (_closePosition - _openPosition).magnitude;
        }

        public override void Open()
        {
            // Stopping first keeps two coroutines from moving the door toward different targets.
            if (_doorTransformCoroutine != null)
            {
                StopCoroutine(_doorTransformCoroutine);
            }
            _doorTransformCoroutine = StartCoroutine(DoorTransformCoroutine(_openPosition));
        }

        public override void Close()
        {
            if (_doorTransformCoroutine != null)
            {
                StopCoroutine(_doorTransformCoroutine);
            }
            _doorTransformCoroutine = StartCoroutine(DoorTransformCoroutine(_closePosition));
        }

        IEnumerator DoorTransformCoroutine(Vector3 targetPos)
        {
            float t = 0;
            // Runs for two seconds; a full slide needs about one, and the rest holds at the
            // target.
            while (t < 2f)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPos, _moveValue * Time.deltaTime);
                t += Time.deltaTime;
                yield return null;
            }
            // Cleared when the motion ends.
            _doorTransformCoroutine = null;
        }

        void GetClosedPosition()
        {
            _closePosition = transform.localPosition;
        }

        void GetOpenPosition()
        {
            _openPosition = transform.localPosition;
        }
    }
}
