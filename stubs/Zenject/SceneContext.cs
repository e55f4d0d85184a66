// Stand-in for the dependency-injection package's SceneContext: on Awake, runs its installers and injects every MonoBehaviour of its scene.
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// Its Awake runs before every other Awake of the scene load, so the scene's scripts are
    /// injected, inactive ones too, before their own Awake.
    /// </summary>
    [DefaultExecutionOrder(-9999)]
    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();

        void Awake()
        {
            DiContainer container = new DiContainer();

            for (int i = 0; i < Installers.Count; i++)
            {
                Installers[i]._container = container;
                Installers[i].InstallBindings();
            }

            MonoBehaviour[] behaviours = FindObjectsOfType<MonoBehaviour>(true);

            for (int i = 0; i < behaviours.Length; i++)
            {
                if (behaviours[i].gameObject.scene == gameObject.scene)
                    container.Inject(behaviours[i]);
            }
        }
    }
}
