// Stand-in for the 3D-mouse driver's SpaceNavigator: no device is attached, so it never moves or turns.
using UnityEngine;

namespace SpaceNavigatorDriver
{
    public static class SpaceNavigator
    {
        public static Vector3 Translation
        {
            get { return Vector3.zero; }
        }

        public static Quaternion Rotation
        {
            get { return Quaternion.identity; }
        }
    }
}
