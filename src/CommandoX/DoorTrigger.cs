/*
 * Opens doors after the player stays inside this box trigger for a set time. While the player
 * stays, a countdown runs and DoorsManager shows the remaining fraction; when it falls below zero
 * the doors open. On exit the display hides and the timer sound stops. The doors then either close
 * and the timer resets, or already opened doors stay open.
 */
using DortaTix;
using UnityEngine;

namespace CommandoX
{
    [RequireComponent(typeof(BoxCollider))]
    [AddComponentMenu("CommandoX/General/Door/Door Trigger")]
    public class DoorTrigger : MonoBehaviour
    {
        /// <summary>
        /// If left empty in the inspector, every active Door among the children is used.
        /// </summary>
        [SerializeField] Door[] _doors;
        /// <summary>
        /// Set on the first stay frame so the timer sound starts once per visit.
        /// </summary>
        bool _doorTriggerEnter;
        /// <summary>
        /// Counts down from _doorOpenTime; a negative value means the doors opened during this
        /// visit.
        /// </summary>
        float _doorOpenTimer;

        [SerializeField]
        float _doorOpenTime = 3f;

        [SerializeField] bool _autoCloseOnTriggerExit = true;

        public bool IsDoorOpen
        {
            get
            {
                // Reports only the first door, so it needs at least one door.
                return _doors[0].IsOpen;
            }
        }

        void Awake()
        {
            // Forced to be a trigger so that OnTriggerStay and OnTriggerExit fire.
            GetComponent<BoxCollider>().isTrigger = true;
            if (_doors.Length == 0)
            {
                _doors = GetComponentsInChildren<Door>();
            }

            _doorOpenTimer = _doorOpenTime;
        }

        void OnTriggerStay(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                // Once the timer is negative this block is skipped, so the doors open only once
                // until an exit resets the timer.
                if (_doorOpenTimer >= 0f)
                {
                    _doorOpenTimer -= Time.deltaTime;
                    if (!_doorTriggerEnter)
                    {
                        AkSoundEngine.PostEvent("Play_Timer", gameObject);
                        _doorTriggerEnter = true;
                    }
                    // The ratio falls from 1 toward 0; with a 3 s open time, after 1.5 s it is
                    // 0.5. The last frame can pass a small negative value, which DoorsManager
                    // clamps.
                    Singleton<DoorsManager>.Instance.OnDoorTriggerStay(transform, _doorOpenTimer / _doorOpenTime);
                    if (_doorOpenTimer < 0f)
                    {
                        Singleton<DoorsManager>.Instance.OnDoorTriggerActionComplete();
                        AkSoundEngine.PostEvent("Stop_Timer", gameObject);
                        OpenDoors();
                    }
                }
            }
        }
        void OnTriggerExit(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                _doorTriggerEnter = false;
                Singleton<DoorsManager>.Instance.OnDoorTriggerActionComplete();
                AkSoundEngine.PostEvent("Stop_Timer", gameObject);
                if (_autoCloseOnTriggerExit)
                {
                    _doorOpenTimer = _doorOpenTime;
                    CloseDoors();
                }
                else
                {
                    // Without auto close, a timer still above zero restarts, but a negative one is
                    // kept, so opened doors don't count down again. A timer left at exactly 0 is
                    // not reset, and the doors open on the first stay frame of the next visit.
                    if (_doorOpenTimer > 0f)
                    {
                        _doorOpenTimer = _doorOpenTime;
                    }
                }
            }
        }

        void OpenDoors()
        {
            for (int i = 0; i < _doors.Length; i++)
            {
                _doors[i].Open();
                // Posted inside the loop, so the sound plays once per door.
                AkSoundEngine.PostEvent("Play_WarehouseDoor", gameObject);               
            }
        }

        void CloseDoors()
        {
            for (int i = 0; i < _doors.Length; i++)
            {
                _doors[i].Close();
            }
        }
    }
}
