// Stand-in for Zenject's fluent binders (Zenject is not served here): To/From*/As*/NonLazy on one binding.
using System;
using UnityEngine;

namespace Zenject
{
    public class ConcreteBinder
    {
        internal readonly Binding Binding;

        internal ConcreteBinder(Binding binding)
        {
            Binding = binding;
        }

        public ConcreteBinder To(Type concreteType)
        {
            if (!Binding.Contract.IsAssignableFrom(concreteType))
            {
                throw new ZenjectException("'" + concreteType + "' does not derive from '" + Binding.Contract + "'");
            }
            Binding.Concrete = concreteType;
            return this;
        }

        public ConcreteBinder FromInstance(object instance)
        {
            Binding.Source = BindSource.Instance;
            Binding.Instance = instance;
            Binding.Concrete = instance != null ? instance.GetType() : Binding.Contract;
            return this;
        }

        public ConcreteBinder FromComponentInHierarchy()
        {
            Binding.Source = BindSource.ComponentInHierarchy;
            return this;
        }

        public ConcreteBinder FromComponentInNewPrefab(GameObject prefab)
        {
            Binding.Source = BindSource.ComponentInNewPrefab;
            Binding.Prefab = prefab;
            return this;
        }

        public ConcreteBinder AsSingle()
        {
            Binding.Scope = BindScope.Single;
            return this;
        }

        public ConcreteBinder AsTransient()
        {
            Binding.Scope = BindScope.Transient;
            return this;
        }

        // Made when installing ends (DiContainer.ResolveRoots) rather than on first use.
        public ConcreteBinder NonLazy()
        {
            Binding.NonLazy = true;
            return this;
        }
    }

    public class ConcreteBinderGeneric<TContract> : ConcreteBinder
    {
        internal ConcreteBinderGeneric(Binding binding) : base(binding)
        {
        }

        public ConcreteBinderGeneric<TConcrete> To<TConcrete>() where TConcrete : TContract
        {
            Binding.Concrete = typeof(TConcrete);
            return new ConcreteBinderGeneric<TConcrete>(Binding);
        }

        public ConcreteBinder FromInstance(TContract instance)
        {
            return base.FromInstance(instance);
        }
    }

    public class FactoryBinder
    {
        private readonly Binding _binding;

        internal FactoryBinder(Binding binding)
        {
            _binding = binding;
        }

        // Each Create() copies the prefab, injects the copy and returns its component.
        public FactoryBinder FromComponentInNewPrefab(GameObject prefab)
        {
            _binding.FactoryValueSource = BindSource.ComponentInNewPrefab;
            _binding.Prefab = prefab;
            return this;
        }
    }
}
