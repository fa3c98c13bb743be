// Stand-in for Unity (UnityEngine.Behaviour): receives Awake, OnEnable, OnDisable, OnDestroy and Update as Unity sends them.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        private const BindingFlags Messages = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private bool _awake;

        /// <summary>
        /// There is no enabled flag here; in Unity a disabled behaviour reads false.
        /// </summary>
        public bool isActiveAndEnabled => _awake && gameObject.activeInHierarchy;

        internal void Activated(bool active)
        {
            if (active && !_awake)
            {
                _awake = true;
                Send("Awake");
            }
            if (_awake)
            {
                Send(active ? "OnEnable" : "OnDisable");
            }
        }

        internal void Destroying(bool active)
        {
            if (active)
            {
                Send("OnDisable");
            }
            if (_awake)
            {
                Send("OnDestroy");
            }
        }

        internal void Send(string message)
        {
            GetType().GetMethod(message, Messages, null, Type.EmptyTypes, null)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
