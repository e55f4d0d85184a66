using UnityEngine;
using DortaTix;
using Zenject;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/GUI/EnemyHealthBar Manager")]
    /// <summary>
    /// Enemy Health Bar Manager object used to manage enemy health bars.
    /// </summary>
    public class EnemyHealthBarManager : Singleton<EnemyHealthBarManager>
    {
        [SerializeField]
        private Pool _enemyHealthBarPool;           //HUDFilledImage pool of enemy

        /// <summary>
        /// Injected by Zenject under id 3; every bar is projected onto the screen with this camera.
        /// </summary>
        [SerializeField] [Inject(Id= 3)]
        private Camera _targetCamera;               //Game player camera

        protected override void Awake()
        {
            base.Awake();
            // The pool must exist before any GetHealthBar call, so it is built in Awake after the
            // base singleton setup.
            _enemyHealthBarPool.InitiatePool();
        }

        public HUDFilledImage GetHealthBar()
        {
            // Bars are parented to this object; the caller still sets the target transform and
            // fill amount.
            PoolObject poolObject = _enemyHealthBarPool.GetFromPool(Vector3.zero, Quaternion.identity, transform);
            HUDFilledImage hudImage = poolObject.GetComponent<HUDFilledImage>();
            hudImage.SetTargetCamera(_targetCamera);
            return hudImage;
        }
    }
}
