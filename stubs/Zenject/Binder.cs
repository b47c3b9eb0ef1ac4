// Stand-in for Zenject's binding syntax: To<T>() picks the concrete type, AsSingle() shares one instance for all contracts.
using System;

namespace Zenject
{
    public class Binder
    {
        private readonly DiContainer _container;
        private Type _concrete;
        private bool _single;
        private object _instance;

        internal Binder(DiContainer container, Type concrete)
        {
            _container = container;
            _concrete = concrete;
        }

        public Binder To<TConcrete>()
        {
            // No check that TConcrete derives from the contract types, which Zenject asserts when
            // binding.
            _concrete = typeof(TConcrete);
            return this;
        }

        public void AsSingle()
        {
            _single = true;
        }

        internal object Get()
        {
            if (!_single)
            {
                return _container.Instantiate(_concrete);
            }

            return _instance ?? (_instance = _container.Instantiate(_concrete));
        }
    }
}
