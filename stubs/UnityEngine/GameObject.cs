// Stand-in for Unity (UnityEngine.GameObject): components, active state and destruction of the whole hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Only a listed RectTransform or Canvas gives a RectTransform here; Unity also adds
            // one for other components that require it, such as Image, whose rectTransform cast
            // would fail in this stub.
            var rect = Array.IndexOf(components, typeof(RectTransform)) >= 0 || Array.IndexOf(components, typeof(Canvas)) >= 0;
            transform = (Transform)AddComponent(rect ? typeof(RectTransform) : typeof(Transform));
            foreach (var type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            var wasActive = activeInHierarchy;
            activeSelf = value;
            if (activeInHierarchy != wasActive)
            {
                Activated(!wasActive);
            }
        }

        public T GetComponent<T>()
        {
            foreach (var component in _components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            _components.Add(component);
            if (component is Behaviour behaviour && activeInHierarchy)
            {
                behaviour.Activated(true);
            }
            return component;
        }

        // Runs Awake and OnEnable, or OnDisable, down the part of the hierarchy whose state changed.
        internal void Activated(bool active)
        {
            foreach (var component in _components.ToArray())
            {
                (component as Behaviour)?.Activated(active);
            }
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Activated(active);
                }
            }
        }

        internal override void Release()
        {
            Destroying(activeInHierarchy);
            transform.Attach(null);
            ReleaseAll();
        }

        private void Destroying(bool active)
        {
            foreach (var component in _components.ToArray())
            {
                (component as Behaviour)?.Destroying(active);
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Destroying(active && child.gameObject.activeSelf);
            }
        }

        private void ReleaseAll()
        {
            foreach (Transform child in transform)
            {
                child.gameObject.ReleaseAll();
            }
            foreach (var component in _components)
            {
                component.Release();
            }
            base.Release();
        }
    }
}
