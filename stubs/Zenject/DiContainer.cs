// Stand-in for the dependency-injection package's DiContainer: instance bindings keyed by type and id, and injection into [Inject] members.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    public class DiContainer
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        readonly List<InstanceBinding> _bindings = new List<InstanceBinding>();

        /// <summary>
        /// Binds instance under its declared type T and no id; chain WithId to give it one.
        /// </summary>
        public InstanceBinding BindInstance<T>(T instance)
        {
            InstanceBinding binding = new InstanceBinding(typeof(T), instance);
            _bindings.Add(binding);
            return binding;
        }

        /// <summary>
        /// Finds the instance bound under exactly this type and id.
        /// </summary>
        bool TryResolve(Type type, object id, out object instance)
        {
            for (int i = 0; i < _bindings.Count; i++)
            {
                InstanceBinding b = _bindings[i];

                if (b.Type == type && Equals(b.Id, id))
                {
                    instance = b.Instance;
                    return true;
                }
            }

            instance = null;
            return false;
        }

        /// <summary>
        /// Fills target's [Inject] fields (any visibility, base classes first), then calls its
        /// [Inject] methods with arguments resolved by parameter type. An unbound field keeps its
        /// value; a method with an unbound parameter is not called. Both log a warning.
        /// </summary>
        public void Inject(object target)
        {
            List<Type> types = new List<Type>();

            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
                types.Insert(0, t);

            foreach (Type t in types)
            {
                foreach (FieldInfo field in t.GetFields(Members))
                {
                    InjectAttribute attr = field.GetCustomAttribute<InjectAttribute>();
                    if (attr == null)
                        continue;

                    object value;
                    if (TryResolve(field.FieldType, attr.Id, out value))
                        field.SetValue(target, value);
                    else
                        Debug.LogWarning(Describe(target) + ": nothing bound for [Inject] field " + field.Name + " (" + Key(field.FieldType, attr.Id) + ")");
                }
            }

            foreach (Type t in types)
            {
                foreach (MethodInfo method in t.GetMethods(Members))
                {
                    if (method.GetCustomAttribute<InjectAttribute>() == null)
                        continue;

                    ParameterInfo[] parameters = method.GetParameters();
                    object[] args = new object[parameters.Length];
                    bool resolved = true;

                    for (int i = 0; i < parameters.Length && resolved; i++)
                    {
                        if (!TryResolve(parameters[i].ParameterType, null, out args[i]))
                        {
                            resolved = false;
                            Debug.LogWarning(Describe(target) + ": nothing bound for [Inject] method " + method.Name + " parameter " + parameters[i].Name + " (" + Key(parameters[i].ParameterType, null) + "); not called");
                        }
                    }

                    if (resolved)
                        method.Invoke(target, args);
                }
            }
        }

        static string Describe(object target)
        {
            Component c = target as Component;
            return c ? c.gameObject.name + "/" + target.GetType().Name : target.GetType().Name;
        }

        static string Key(Type type, object id)
        {
            return id == null ? type.Name : type.Name + " id " + id;
        }
    }

    /// <summary>
    /// One instance bound under a type, with an optional id.
    /// </summary>
    public class InstanceBinding
    {
        public Type Type { get; private set; }
        public object Instance { get; private set; }
        public object Id { get; private set; }

        internal InstanceBinding(Type type, object instance)
        {
            Type = type;
            Instance = instance;
        }

        public InstanceBinding WithId(object id)
        {
            Id = id;
            return this;
        }
    }
}
