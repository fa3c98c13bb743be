// Stand-in for Unity (UnityEngine.Component): a part of a GameObject, with the lookups that walk its hierarchy.
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too. Unity's GetComponentInParent() without an
            // argument skips inactive GameObjects.
            for (var level = transform; level != null; level = level.parent)
            {
                var found = level.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !gameObject.activeInHierarchy)
            {
                return default;
            }
            var found = gameObject.GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in transform)
            {
                found = child.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }
    }
}
