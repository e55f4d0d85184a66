/*
 * Waypoint for CameraController's cut-scene paths. Its transform gives position and facing, and
 * its fields give the field of view, speed, delay and an ease type for movement, rotation and
 * field of view.
 */
using UnityEngine;
using DortaTix;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/CutSceneNode")]
    public class CutSceneNode : MonoBehaviour
    {
        public float delay;

        [SerializeField]
        private EaseType _moveEaseType = EaseType.linear;
        public EasingEquations.EasingFunction moveEasingFunction;

        [SerializeField]
        private EaseType _rotateEaseType = EaseType.linear;
        public EasingEquations.EasingFunction rotateEasingFunction;

        [SerializeField]
        private EaseType _fovEaseType = EaseType.linear;
        public EasingEquations.EasingFunction fovEasingFunction;

        public float camFieldOfView = 50f;

        public float speed = 1f;

        /// <summary>
        /// Must run before the delegates are called; MoveViaCoroutine calls it on every node before
        /// moving.
        /// </summary>
        public void UpdateEaseFunction()
        {
            moveEasingFunction = EasingEquations.GetEasingFunction(_moveEaseType);
            rotateEasingFunction = EasingEquations.GetEasingFunction(_rotateEaseType);
            fovEasingFunction = EasingEquations.GetEasingFunction(_fovEaseType);
        }
    }
}
