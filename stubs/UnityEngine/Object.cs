// Stand-in for Unity (UnityEngine.Object): live objects are registered, and a destroyed one compares equal to null.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> Live = new List<Object>();
        private bool _destroyed;

        protected Object()
        {
            Live.Add(this);
        }

        public virtual string name { get; set; }

        /// <summary>
        /// Here the object is released at once. Unity defers the destruction until after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(Object target)
        {
            if (target != null)
            {
                target.Release();
            }
        }

        public static bool operator ==(Object left, Object right)
        {
            var leftAlive = IsAlive(left);
            var rightAlive = IsAlive(right);
            return leftAlive && rightAlive ? ReferenceEquals(left, right) : leftAlive == rightAlive;
        }

        public static bool operator !=(Object left, Object right)
        {
            return !(left == right);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal virtual void Release()
        {
            _destroyed = true;
            Live.Remove(this);
        }

        private static bool IsAlive(Object target)
        {
            return !ReferenceEquals(target, null) && !target._destroyed;
        }
    }
}
