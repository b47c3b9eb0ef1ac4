// Stand-in for Zenject's SignalManager: holds the listeners of each signal type.
using System;
using System.Collections.Generic;

namespace Zenject
{
    public class SignalManager
    {
        private readonly Dictionary<Type, List<Action>> _listeners = new Dictionary<Type, List<Action>>();

        internal List<Action> Listeners(Type signal)
        {
            List<Action> listeners;
            if (!_listeners.TryGetValue(signal, out listeners))
            {
                _listeners[signal] = listeners = new List<Action>();
            }

            return listeners;
        }
    }
}
