// Stand-in for Zenject's parameterless Signal<TDerived>: fires to the listeners kept by the SignalManager.
using System;

namespace Zenject
{
    public abstract class Signal<TDerived> where TDerived : Signal<TDerived>
    {
        [Inject]
        private SignalManager _manager;

        public void Fire()
        {
            foreach (var listener in _manager.Listeners(typeof(TDerived)).ToArray())
            {
                listener();
            }
        }

        public void Listen(Action listener)
        {
            _manager.Listeners(typeof(TDerived)).Add(listener);
        }

        public void Unlisten(Action listener)
        {
            _manager.Listeners(typeof(TDerived)).Remove(listener);
        }
    }
}
