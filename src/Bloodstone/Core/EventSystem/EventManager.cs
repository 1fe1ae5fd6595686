using System;
using System.Collections.Generic;

namespace Bloodstone.Core.EventSystem
{
    /// <summary>
    /// Hands each raised event to the listeners added for its type.
    /// </summary>
    public class EventManager : Singleton<EventManager>
    {
        private readonly Dictionary<Type, Delegate> _listeners = new Dictionary<Type, Delegate>();

        public void AddListener<T>(Action<T> listener)
        {
            _listeners.TryGetValue(typeof(T), out var listeners);
            _listeners[typeof(T)] = Delegate.Combine(listeners, listener);
        }

        public void Raise<T>(T e)
        {
            if (_listeners.TryGetValue(typeof(T), out var listeners))
                ((Action<T>)listeners)(e);
        }
    }

    /// <summary>
    /// Raised by a block that its last hit destroys.
    /// </summary>
    public class OnBlockDestroyEvent
    {
    }
}
