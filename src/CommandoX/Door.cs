/*
 * An abstract door contract with Open, Close and an IsOpen query, which DoorTrigger drives.
 */
namespace CommandoX
{
    public abstract class Door : UnityEngine.MonoBehaviour
    {
        public abstract void Open();
        public abstract void Close();
        public abstract bool IsOpen { get; }
    }
}
