// Stand-in for Unity (UnityEngine.Events.UnityEvent<T0>): listeners called with the value.
using System;

namespace UnityEngine.Events
{
    public sealed class UnityEvent<T0>
    {
        private Action<T0> _listeners;

        public void AddListener(Action<T0> listener)
        {
            _listeners += listener;
        }

        public void Invoke(T0 value)
        {
            _listeners?.Invoke(value);
        }
    }
}
