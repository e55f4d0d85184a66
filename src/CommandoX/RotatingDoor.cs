/*
 * A door that rotates between two Euler angles set in the editor. Open and Close each stop any
 * running motion and start a coroutine that turns toward the target at _rotateValue degrees per
 * second for two seconds. IsOpen compares the current rotation with the open pose.
 */
using System.Collections;
using UnityEngine;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/General/Door/Rotating Door")]
    public class RotatingDoor : Door
    {
        /// <summary>
        /// The context menu copies the current local angles into this field.
        /// </summary>
        [ContextMenuItem ("Get from transform", "GetClosedAngle")]
        [SerializeField]Vector3 _closeEulerAngle;
        [ContextMenuItem ("Get from transform", "GetOpenAngle")]
        [SerializeField] Vector3 _openEulerAngle;
        Coroutine _doorTransformCoroutine;
        /// <summary>
        /// The swing angle in degrees, set in Start and used as degrees per second, so a full swing
        /// takes about one second whatever its size.
        /// </summary>
        float _rotateValue;

        public override bool IsOpen
        {
            get
            {
                // Open means closer to the open pose than half the swing; with a 90 degree swing,
                // anything within 45 degrees counts. Before Start, _rotateValue is 0 and this is
                // always false.
                return (Quaternion.Angle(Quaternion.Euler(_openEulerAngle), transform.localRotation) < _rotateValue * 0.5f);
            }
        }

        void Start()
        {
            _rotateValue = Mathf.Abs(Quaternion.Angle(Quaternion.Euler(_openEulerAngle), Quaternion.Euler(_closeEulerAngle)));
        }

        public override void Open()
        {
            // Stopping first keeps two coroutines from turning the door toward different targets.
            if (_doorTransformCoroutine != null)
            {
                StopCoroutine(_doorTransformCoroutine);
            }
            _doorTransformCoroutine = StartCoroutine(DoorTransformCoroutine(_openEulerAngle));
        }

        public override void Close()
        {
            if (_doorTransformCoroutine != null)
            {
                StopCoroutine(_doorTransformCoroutine);
            }
            _doorTransformCoroutine = StartCoroutine(DoorTransformCoroutine(_closeEulerAngle));
        }

        IEnumerator DoorTransformCoroutine(Vector3 targetEulerAngle)
        {
            float t = 0;
            // Runs for two seconds whatever the distance; a full swing needs about one, and the
            // rest holds at the target.
            while (t < 2f)
            {
                // Local rotation, so the door turns relative to its parent.
                transform.localRotation = Quaternion.RotateTowards(transform.localRotation, Quaternion.Euler(targetEulerAngle), _rotateValue * Time.deltaTime);
                t += Time.deltaTime;
                yield return null;
            }
            // Cleared when the motion ends.
            _doorTransformCoroutine = null;
        }

        void GetClosedAngle()
        {
            _closeEulerAngle = transform.localEulerAngles;
        }

        void GetOpenAngle()
        {
            _openEulerAngle = transform.localEulerAngles;
        }
    }
}
