// Stand-in for Zenject's DiContainer: bindings by contract type, constructor and [Inject] member injection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    public class DiContainer
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private readonly Dictionary<Type, Func<object>> _providers = new Dictionary<Type, Func<object>>();

        public DiContainer()
        {
            BindInstance(this);
        }

        public void BindInstance<TContract>(TContract instance)
        {
            _providers[typeof(TContract)] = () => instance;
        }

        public Binder Bind<TContract>()
        {
            return Bind(typeof(TContract), new[] { typeof(TContract) });
        }

        public Binder BindInterfacesAndSelfTo<T>()
        {
            return Bind(typeof(T), typeof(T).GetInterfaces().Append(typeof(T)));
        }

        public void DeclareSignal<TSignal>()
        {
            Bind<TSignal>().AsSingle();
        }

        public TContract Resolve<TContract>()
        {
            return (TContract)Resolve(typeof(TContract));
        }

        public void Inject(object target)
        {
            var types = new List<Type>();
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                types.Insert(0, type);
            }

            foreach (var type in types)
            {
                foreach (var field in type.GetFields(Members).Where(x => x.IsDefined(typeof(InjectAttribute))))
                {
                    field.SetValue(target, Resolve(field.FieldType));
                }

                foreach (var property in type.GetProperties(Members).Where(x => x.IsDefined(typeof(InjectAttribute))))
                {
                    property.SetValue(target, Resolve(property.PropertyType));
                }
            }

            foreach (var method in types.SelectMany(x => x.GetMethods(Members)).Where(x => x.IsDefined(typeof(InjectAttribute))))
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, ResolveParameters(method), null);
            }
        }

        public void InjectGameObject(GameObject gameObject)
        {
            foreach (var behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Inject(behaviour);
            }
        }

        internal object Instantiate(Type type)
        {
            var constructor = type.GetConstructors()[0];
            var instance = constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, ResolveParameters(constructor), null);
            Inject(instance);
            return instance;
        }

        private Binder Bind(Type concrete, IEnumerable<Type> contracts)
        {
            var binder = new Binder(this, concrete);
            foreach (var contract in contracts)
            {
                // A later binding of the same contract replaces the earlier one here. Zenject
                // keeps both, and resolving a single instance then fails as ambiguous.
                _providers[contract] = binder.Get;
            }

            return binder;
        }

        private object Resolve(Type contract)
        {
            Func<object> provider;
            if (!_providers.TryGetValue(contract, out provider))
            {
                // Zenject reports this as a ZenjectException, not an InvalidOperationException.
                throw new InvalidOperationException("Unable to resolve type " + contract);
            }

            return provider();
        }

        private object[] ResolveParameters(MethodBase method)
        {
            return method.GetParameters().Select(x => Resolve(x.ParameterType)).ToArray();
        }
    }
}
