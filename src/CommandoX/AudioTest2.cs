/*
 * Same shape as AudioTest: a component with four inspector-editable event name strings and no
 * behaviour.
 */
using DortaTix;
using Zenject;
using UnityEngine;
namespace CommandoX
{
    public class AudioTest2 : MonoBehaviour
    {
        public string eventName1 = "Event_Name1";
        public string eventName2 = "Event_Name2";
        public string eventName3 = "Event_Name3";
        public string eventName4 = "Event_Name4";
    }
}
