// Stand-in for the dependency-injection package's [Inject]: marks a field or method to be filled by a DiContainer.
using System;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method)]
    public class InjectAttribute : Attribute
    {
        /// <summary>
        /// Picks the binding made with the same id (WithId); null picks a binding made without one.
        /// </summary>
        public object Id;
    }
}
