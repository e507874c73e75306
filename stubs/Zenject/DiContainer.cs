// Stand-in for Zenject.DiContainer (Zenject is not served here): a small working container with bindings,
// scopes, constructor and member injection, queued injection and prefab factories.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    internal enum BindScope { Transient, Single, Cached }

    internal enum BindSource { New, Instance, ComponentInHierarchy, ComponentInNewPrefab, Factory }

    // One Bind statement: the contract it answers for and how it makes its object.
    internal class Binding
    {
        public Type Contract;
        public Type Concrete;
        public BindSource Source = BindSource.New;
        public BindScope Scope = BindScope.Transient;
        public object Instance;
        public GameObject Prefab;
        public bool NonLazy;
        public bool HasCached;
        public object Cached;
        // For factory bindings: what each Create() makes.
        public Type FactoryValue;
        public BindSource FactoryValueSource = BindSource.New;
    }

    public class DiContainer
    {
        private const BindingFlags MemberFlags =
            BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private static readonly Dictionary<Type, InjectInfo> _infoCache = new Dictionary<Type, InjectInfo>();

        private readonly Dictionary<Type, List<Binding>> _bindings = new Dictionary<Type, List<Binding>>();
        private readonly List<Binding> _allBindings = new List<Binding>();
        private readonly Dictionary<Type, object> _singles = new Dictionary<Type, object>();
        private readonly List<object> _injectQueue = new List<object>();

        // --- binding ---

        public ConcreteBinderGeneric<TContract> Bind<TContract>()
        {
            return new ConcreteBinderGeneric<TContract>(AddBinding(typeof(TContract)));
        }

        public ConcreteBinder Bind(Type contract)
        {
            return new ConcreteBinder(AddBinding(contract));
        }

        public ConcreteBinder BindInstance<TContract>(TContract instance)
        {
            return Bind<TContract>().FromInstance(instance);
        }

        // Each instance is bound under its own runtime type.
        public void BindInstances(params object[] instances)
        {
            foreach (var instance in instances)
            {
                Bind(instance.GetType()).FromInstance(instance);
            }
        }

        public FactoryBinder BindFactory<TValue, TFactory>() where TFactory : PlaceholderFactory<TValue>
        {
            var binding = AddBinding(typeof(TFactory));
            binding.Source = BindSource.Factory;
            binding.Scope = BindScope.Cached;
            binding.FactoryValue = typeof(TValue);
            return new FactoryBinder(binding);
        }

        public void UnbindAll()
        {
            _bindings.Clear();
            _allBindings.Clear();
            _singles.Clear();
        }

        private Binding AddBinding(Type contract)
        {
            var binding = new Binding { Contract = contract, Concrete = contract };
            List<Binding> list;
            if (!_bindings.TryGetValue(contract, out list))
            {
                list = new List<Binding>();
                _bindings.Add(contract, list);
            }
            list.Add(binding);
            _allBindings.Add(binding);
            return binding;
        }

        private List<Binding> FindBindings(Type contract)
        {
            List<Binding> list;
            return _bindings.TryGetValue(contract, out list) ? list : new List<Binding>();
        }

        // --- resolving ---

        public TContract Resolve<TContract>()
        {
            return (TContract)Resolve(typeof(TContract));
        }

        public object Resolve(Type contract)
        {
            object result;
            if (!TryResolveInternal(contract, out result))
            {
                throw new ZenjectException("Unable to resolve '" + contract + "': it has no binding");
            }
            return result;
        }

        public TContract TryResolve<TContract>() where TContract : class
        {
            return (TContract)TryResolve(typeof(TContract));
        }

        public object TryResolve(Type contract)
        {
            object result;
            return TryResolveInternal(contract, out result) ? result : null;
        }

        private bool TryResolveInternal(Type contract, out object result)
        {
            var list = FindBindings(contract);
            if (list.Count > 1)
            {
                throw new ZenjectException("Found multiple matches when only one was expected for '" + contract + "'");
            }
            if (list.Count == 1)
            {
                result = Provide(list[0]);
                return true;
            }
            if (contract == typeof(DiContainer))
            {
                result = this;
                return true;
            }
            if (contract.IsGenericType && contract.GetGenericTypeDefinition() == typeof(List<>))
            {
                var itemType = contract.GetGenericArguments()[0];
                var items = (IList)Activator.CreateInstance(contract);
                foreach (var binding in FindBindings(itemType))
                {
                    items.Add(Provide(binding));
                }
                result = items;
                return true;
            }
            result = null;
            return false;
        }

        // Returns the binding's object, making it if its scope asks for a new one.
        private object Provide(Binding binding)
        {
            if (binding.Source == BindSource.Instance)
            {
                InjectIfQueued(binding.Instance);
                return binding.Instance;
            }
            object result;
            if (binding.Scope == BindScope.Single && _singles.TryGetValue(binding.Concrete, out result))
            {
                return result;
            }
            if (binding.Scope == BindScope.Cached && binding.HasCached)
            {
                return binding.Cached;
            }
            switch (binding.Source)
            {
                case BindSource.ComponentInHierarchy:
                    // FindObjectOfType returns no inactive objects and looks through every loaded
                    // scene. Zenject's FromComponentInHierarchy searches its context's hierarchy
                    // and includes inactive objects by default.
                    var found = UnityEngine.Object.FindObjectOfType(binding.Concrete);
                    if (found == null)
                    {
                        throw new ZenjectException("No component of type '" + binding.Concrete + "' in the loaded scenes");
                    }
                    Remember(binding, found);
                    return found;
                case BindSource.ComponentInNewPrefab:
                    result = InstantiatePrefabComponent(binding.Prefab, binding.Concrete);
                    Remember(binding, result);
                    return result;
                default:
                    // Cached before its members are filled, so circular member injection finds it.
                    result = Construct(binding.Concrete, null);
                    Remember(binding, result);
                    if (binding.Source == BindSource.Factory)
                    {
                        SetUpFactory(binding, result);
                    }
                    InjectMembers(result, null);
                    return result;
            }
        }

        private void Remember(Binding binding, object result)
        {
            if (binding.Scope == BindScope.Single)
            {
                _singles[binding.Concrete] = result;
            }
            else if (binding.Scope == BindScope.Cached)
            {
                binding.HasCached = true;
                binding.Cached = result;
            }
        }

        private void SetUpFactory(Binding binding, object factory)
        {
            var setUp = typeof(DiContainer).GetMethod("SetFactoryProvider", BindingFlags.NonPublic | BindingFlags.Instance)
                .MakeGenericMethod(binding.FactoryValue);
            setUp.Invoke(this, new[] { factory, binding });
        }

        private void SetFactoryProvider<TValue>(object factory, Binding binding)
        {
            ((PlaceholderFactory<TValue>)factory).Provider = () =>
            {
                if (binding.FactoryValueSource == BindSource.ComponentInNewPrefab)
                {
                    return (TValue)InstantiatePrefabComponent(binding.Prefab, typeof(TValue));
                }
                return (TValue)Instantiate(typeof(TValue), null);
            };
        }

        // Called once installing is done: queued objects are injected, then NonLazy bindings are made.
        public void ResolveRoots()
        {
            FlushInjectQueue();
            foreach (var binding in _allBindings.Where(b => b.NonLazy).ToList())
            {
                Provide(binding);
            }
        }

        // --- instantiating and injecting ---

        public T Instantiate<T>()
        {
            return (T)Instantiate(typeof(T), null);
        }

        public T Instantiate<T>(IEnumerable<object> extraArgs)
        {
            return (T)Instantiate(typeof(T), extraArgs);
        }

        public object Instantiate(Type concreteType, IEnumerable<object> extraArgs)
        {
            var args = extraArgs == null ? new List<object>() : extraArgs.ToList();
            var result = Construct(concreteType, args);
            InjectMembers(result, args);
            return result;
        }

        public void Inject(object injectable)
        {
            _injectQueue.Remove(injectable);
            InjectMembers(injectable, null);
        }

        // Injects every MonoBehaviour on the object and under it, inactive ones included.
        public void InjectGameObject(GameObject gameObject)
        {
            foreach (var behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Inject(behaviour);
            }
        }

        public void QueueForInject(object instance)
        {
            if (!_injectQueue.Contains(instance))
            {
                _injectQueue.Add(instance);
            }
        }

        public void FlushInjectQueue()
        {
            while (_injectQueue.Count > 0)
            {
                Inject(_injectQueue[0]);
            }
        }

        private void InjectIfQueued(object instance)
        {
            if (_injectQueue.Contains(instance))
            {
                Inject(instance);
            }
        }

        // The prefab is copied while inactive, so the copy's Awake runs after it has been injected.
        private object InstantiatePrefabComponent(GameObject prefab, Type componentType)
        {
            if (prefab == null)
            {
                throw new ZenjectException("No prefab given for '" + componentType + "'");
            }
            bool wasActive = prefab.activeSelf;
            prefab.SetActive(false);
            var copy = UnityEngine.Object.Instantiate(prefab);
            prefab.SetActive(wasActive);
            InjectGameObject(copy);
            copy.SetActive(wasActive);
            var component = copy.GetComponentsInChildren<Component>(true).FirstOrDefault(c => componentType.IsInstanceOfType(c));
            if (component == null)
            {
                throw new ZenjectException("Prefab '" + prefab.name + "' has no component '" + componentType + "'");
            }
            return component;
        }

        private object Construct(Type type, List<object> extraArgs)
        {
            if (type.IsAbstract || type.IsInterface)
            {
                throw new ZenjectException("Cannot create '" + type + "': it is abstract; bind it To a concrete type");
            }
            var constructor = ChooseConstructor(type);
            if (constructor == null)
            {
                return Activator.CreateInstance(type);
            }
            var args = constructor.GetParameters().Select(p => ValueFor(p.ParameterType, extraArgs, p)).ToArray();
            return constructor.Invoke(args);
        }

        // Zenject's rule: an [Inject] constructor, else the single public one, else the one with fewest parameters.
        private static ConstructorInfo ChooseConstructor(Type type)
        {
            var constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (constructors.Length <= 1)
            {
                return constructors.FirstOrDefault();
            }
            var marked = constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute), false));
            if (marked != null)
            {
                return marked;
            }
            var publics = constructors.Where(c => c.IsPublic).ToList();
            if (publics.Count == 1)
            {
                return publics[0];
            }
            return constructors.OrderBy(c => c.GetParameters().Length).First();
        }

        // An unused extra argument of a fitting type wins; else the container resolves the type.
        private object ValueFor(Type type, List<object> extraArgs, ParameterInfo parameter)
        {
            if (extraArgs != null)
            {
                int index = extraArgs.FindIndex(a => a != null && type.IsInstanceOfType(a));
                if (index >= 0)
                {
                    var arg = extraArgs[index];
                    extraArgs.RemoveAt(index);
                    return arg;
                }
            }
            object result;
            if (TryResolveInternal(type, out result))
            {
                return result;
            }
            if (parameter != null && parameter.HasDefaultValue)
            {
                return parameter.DefaultValue;
            }
            throw new ZenjectException("Unable to resolve '" + type + "' while injecting '"
                + (parameter != null ? parameter.Member.DeclaringType : null) + "'");
        }

        // Fields and properties first, then [Inject] methods, each from the base class down.
        private void InjectMembers(object target, List<object> extraArgs)
        {
            var info = GetInfo(target.GetType());
            foreach (var field in info.Fields)
            {
                field.SetValue(target, ValueFor(field.FieldType, extraArgs, null));
            }
            foreach (var property in info.Properties)
            {
                var value = ValueFor(property.PropertyType, extraArgs, null);
                var setter = property.GetSetMethod(true);
                if (setter != null)
                {
                    setter.Invoke(target, new[] { value });
                }
                else
                {
                    property.DeclaringType.GetField("<" + property.Name + ">k__BackingField", MemberFlags).SetValue(target, value);
                }
            }
            foreach (var method in info.Methods)
            {
                var args = method.GetParameters().Select(p => ValueFor(p.ParameterType, extraArgs, p)).ToArray();
                try
                {
                    method.Invoke(target, args);
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        private class InjectInfo
        {
            public readonly List<FieldInfo> Fields = new List<FieldInfo>();
            public readonly List<PropertyInfo> Properties = new List<PropertyInfo>();
            public readonly List<MethodInfo> Methods = new List<MethodInfo>();
        }

        private static InjectInfo GetInfo(Type type)
        {
            InjectInfo info;
            lock (_infoCache)
            {
                if (_infoCache.TryGetValue(type, out info))
                {
                    return info;
                }
            }
            info = new InjectInfo();
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            var seenMethods = new HashSet<MethodInfo>();
            foreach (var t in chain)
            {
                info.Fields.AddRange(t.GetFields(MemberFlags).Where(f => f.IsDefined(typeof(InjectAttribute), false)));
                info.Properties.AddRange(t.GetProperties(MemberFlags).Where(p => p.IsDefined(typeof(InjectAttribute), false)));
                // A virtual [Inject] method overridden lower down is called once.
                foreach (var method in t.GetMethods(MemberFlags).Where(m => m.IsDefined(typeof(InjectAttribute), false)))
                {
                    if (seenMethods.Add(method.GetBaseDefinition()))
                    {
                        info.Methods.Add(method);
                    }
                }
            }
            lock (_infoCache)
            {
                _infoCache[type] = info;
            }
            return info;
        }
    }
}
