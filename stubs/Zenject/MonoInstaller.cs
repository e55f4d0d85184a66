// Stand-in for the dependency-injection package's MonoInstaller: a scene component that adds bindings to its SceneContext's container.
using UnityEngine;

namespace Zenject
{
    public class MonoInstaller : MonoBehaviour
    {
        // Set by SceneContext just before InstallBindings; not serialized.
        internal DiContainer _container;

        protected DiContainer Container
        {
            get { return _container; }
        }

        /// <summary>
        /// Override to bind instances, e.g. Container.BindInstance(camera).WithId(3).
        /// </summary>
        public virtual void InstallBindings()
        {
        }
    }
}
