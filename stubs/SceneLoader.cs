// Stand-in for Unity's scene loading: the host's part, not Unity's API. A scene is built in code
// as its file would hold it, then played as Unity plays a loaded scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class SceneLoader
    {
        private const BindingFlags Declared =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private readonly List<(Component component, (string field, object value)[] inspector)> _components =
            new List<(Component, (string, object)[])>();

        /// <summary>Adds a component with its inspector values, given by field name.</summary>
        public T Add<T>(GameObject gameObject, params (string field, object value)[] inspector)
            where T : Component, new() {
            T component = gameObject.AddComponent<T>();
            _components.Add((component, inspector));
            return component;
        }

        /// <summary>
        /// Gives each component its inspector values, then sends Awake to every component,
        /// OnEnable to every enabled one and Start to every one.
        /// </summary>
        public void Play() {
            foreach (var (component, inspector) in _components) Deserialize(component, inspector);
            foreach (var (component, _) in _components) Send(component, "Awake");
            foreach (var (component, _) in _components) {
                component.isAwake = true;
                if (component is Behaviour { enabled: true }) Send(component, "OnEnable");
            }
            foreach (var (component, _) in _components) Send(component, "Start");
        }

        /// <summary>
        /// Sets the serialized fields (public or [SerializeField], base classes' included). As
        /// Unity's serializer does, a field left empty gets "" or a new instance of its
        /// serializable class.
        /// </summary>
        private static void Deserialize(Component component, (string field, object value)[] inspector) {
            for (Type type = component.GetType(); type.Assembly != typeof(Component).Assembly; type = type.BaseType) {
                foreach (FieldInfo field in type.GetFields(Declared)) {
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField))) continue;
                    int index = Array.FindIndex(inspector, value => value.field == field.Name);
                    if (index >= 0) field.SetValue(component, inspector[index].value);
                    else if (field.GetValue(component) == null) field.SetValue(component, Empty(field.FieldType));
                }
            }
        }

        private static object Empty(Type type) {
            if (type == typeof(string)) return "";
            bool serializable = type.IsDefined(typeof(SerializableAttribute), false) && !type.IsSubclassOf(typeof(Object));
            return serializable && type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : null;
        }

        /// <summary>
        /// Calls the method of that name declared on the component's class or a base class,
        /// whatever its access.
        /// </summary>
        internal static void Send(Component component, string message) {
            for (Type type = component.GetType(); type != null; type = type.BaseType) {
                MethodInfo method = type.GetMethod(message, Declared, Type.EmptyTypes);
                if (method == null) continue;
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
                return;
            }
        }
    }
}
