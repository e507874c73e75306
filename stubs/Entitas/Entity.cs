// Stand-in for Entitas' entity (Entitas is not served by any registry): components by index, per-index component pools, reference counting.
using System;
using System.Collections.Generic;
using System.Text;

namespace Entitas {

    public interface IComponent {
    }

    public class EntitasException : Exception {
        public EntitasException(string message, string hint)
            : base(hint != null ? message + "\n" + hint : message) {
        }
    }

    public delegate void EntityComponentChanged(IEntity entity, int index, IComponent component);
    public delegate void EntityComponentReplaced(IEntity entity, int index, IComponent previousComponent, IComponent newComponent);
    public delegate void EntityEvent(IEntity entity);

    public interface IAERC {
        int retainCount { get; }
        void Retain(object owner);
        void Release(object owner);
    }

    // Keeps the owners, so a double retain or a release by a non-owner fails loudly.
    public sealed class SafeAERC : IAERC {
        readonly IEntity _entity;
        readonly HashSet<object> _owners = new HashSet<object>();

        public SafeAERC(IEntity entity) {
            _entity = entity;
        }

        public int retainCount { get { return _owners.Count; } }
        public HashSet<object> owners { get { return _owners; } }

        /// <summary>
        /// A duplicate owner throws a plain EntitasException here, where Entitas throws its
        /// subclass EntityIsAlreadyRetainedByOwnerException.
        /// </summary>
        public void Retain(object owner) {
            if (!_owners.Add(owner)) {
                throw new EntitasException("'" + owner + "' cannot retain " + _entity + "!\nOwner already retains this entity.",
                    "Check that you do not retain an entity twice from the same owner.");
            }
        }

        /// <summary>
        /// An owner that does not retain the entity throws a plain EntitasException here, where
        /// Entitas throws its subclass EntityIsNotRetainedByOwnerException.
        /// </summary>
        public void Release(object owner) {
            if (!_owners.Remove(owner)) {
                throw new EntitasException("'" + owner + "' cannot release " + _entity + "!\nOwner does not retain this entity.",
                    "Check that you only release entities you retained.");
            }
        }
    }

    public sealed class UnsafeAERC : IAERC {
        int _retainCount;

        public int retainCount { get { return _retainCount; } }
        public void Retain(object owner) { _retainCount += 1; }
        public void Release(object owner) { _retainCount -= 1; }
    }

    public interface IEntity {
        event EntityComponentChanged OnComponentAdded;
        event EntityComponentChanged OnComponentRemoved;
        event EntityComponentReplaced OnComponentReplaced;
        event EntityEvent OnEntityReleased;
        event EntityEvent OnDestroyEntity;

        int totalComponents { get; }
        int creationIndex { get; }
        bool isEnabled { get; }
        Stack<IComponent>[] componentPools { get; }
        ContextInfo contextInfo { get; }
        IAERC aerc { get; }
        int retainCount { get; }

        void Initialize(int creationIndex, int totalComponents, Stack<IComponent>[] componentPools, ContextInfo contextInfo, IAERC aerc);
        void Reactivate(int creationIndex);

        void AddComponent(int index, IComponent component);
        void RemoveComponent(int index);
        void ReplaceComponent(int index, IComponent component);
        IComponent GetComponent(int index);
        IComponent[] GetComponents();
        int[] GetComponentIndices();
        bool HasComponent(int index);
        bool HasComponents(int[] indices);
        bool HasAnyComponent(int[] indices);
        void RemoveAllComponents();
        Stack<IComponent> GetComponentPool(int index);
        IComponent CreateComponent(int index, Type type);
        T CreateComponent<T>(int index) where T : new();

        void Retain(object owner);
        void Release(object owner);
        void Destroy();
        void InternalDestroy();
        void RemoveAllOnEntityReleasedHandlers();
    }

    /// <summary>
    /// Every failure here throws a plain EntitasException, unlike Entitas, which throws subclasses
    /// such as EntityIsNotEnabledException, EntityAlreadyHasComponentException or
    /// EntityDoesNotHaveComponentException.
    /// </summary>
    public class Entity : IEntity {
        public event EntityComponentChanged OnComponentAdded;
        public event EntityComponentChanged OnComponentRemoved;
        public event EntityComponentReplaced OnComponentReplaced;
        public event EntityEvent OnEntityReleased;
        public event EntityEvent OnDestroyEntity;

        int _creationIndex;
        bool _isEnabled;
        IComponent[] _components;
        Stack<IComponent>[] _componentPools;
        ContextInfo _contextInfo;
        IAERC _aerc;
        string _toStringCache;

        public int totalComponents { get { return _components.Length; } }
        public int creationIndex { get { return _creationIndex; } }
        public bool isEnabled { get { return _isEnabled; } }
        public Stack<IComponent>[] componentPools { get { return _componentPools; } }
        public ContextInfo contextInfo { get { return _contextInfo; } }
        public IAERC aerc { get { return _aerc; } }
        public int retainCount { get { return _aerc.retainCount; } }

        public void Initialize(int creationIndex, int totalComponents, Stack<IComponent>[] componentPools, ContextInfo contextInfo = null, IAERC aerc = null) {
            _components = new IComponent[totalComponents];
            _componentPools = componentPools;
            _contextInfo = contextInfo ?? ContextInfo.CreateDefault(totalComponents);
            _aerc = aerc ?? new SafeAERC(this);
            Reactivate(creationIndex);
        }

        public void Reactivate(int creationIndex) {
            _creationIndex = creationIndex;
            _isEnabled = true;
            _toStringCache = null;
        }

        public void AddComponent(int index, IComponent component) {
            if (!_isEnabled) {
                throw new EntitasException("Cannot add component '" + _contextInfo.componentNames[index] + "' to " + this + "!",
                    "Entity is not enabled.");
            }
            if (HasComponent(index)) {
                throw new EntitasException("Cannot add component '" + _contextInfo.componentNames[index] + "' to " + this + "!",
                    "You should check if an entity already has the component before adding it or use entity.ReplaceComponent().");
            }
            _components[index] = component;
            _toStringCache = null;
            if (OnComponentAdded != null) {
                OnComponentAdded(this, index, component);
            }
        }

        public void RemoveComponent(int index) {
            if (!_isEnabled) {
                throw new EntitasException("Cannot remove component '" + _contextInfo.componentNames[index] + "' from " + this + "!",
                    "Entity is not enabled.");
            }
            if (!HasComponent(index)) {
                throw new EntitasException("Cannot remove component '" + _contextInfo.componentNames[index] + "' from " + this + "!",
                    "You should check if an entity has the component before removing it.");
            }
            replaceComponent(index, null);
        }

        public void ReplaceComponent(int index, IComponent component) {
            if (!_isEnabled) {
                throw new EntitasException("Cannot replace component '" + _contextInfo.componentNames[index] + "' on " + this + "!",
                    "Entity is not enabled.");
            }
            if (HasComponent(index)) {
                replaceComponent(index, component);
            } else if (component != null) {
                AddComponent(index, component);
            }
        }

        void replaceComponent(int index, IComponent replacement) {
            var previous = _components[index];
            if (replacement != previous) {
                _components[index] = replacement;
                if (replacement != null) {
                    if (OnComponentReplaced != null) {
                        OnComponentReplaced(this, index, previous, replacement);
                    }
                } else {
                    _toStringCache = null;
                    if (OnComponentRemoved != null) {
                        OnComponentRemoved(this, index, previous);
                    }
                }
                GetComponentPool(index).Push(previous);
            } else if (OnComponentReplaced != null) {
                OnComponentReplaced(this, index, previous, replacement);
            }
        }

        public IComponent GetComponent(int index) {
            if (!HasComponent(index)) {
                throw new EntitasException("Cannot get component '" + _contextInfo.componentNames[index] + "' from " + this + "!",
                    "You should check if an entity has the component before getting it.");
            }
            return _components[index];
        }

        /// <summary>
        /// Builds a new array on every call, unlike Entitas, which caches the array and returns the
        /// same one until the components change.
        /// </summary>
        public IComponent[] GetComponents() {
            var list = new List<IComponent>();
            for (int i = 0; i < _components.Length; i++) {
                if (_components[i] != null) {
                    list.Add(_components[i]);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Builds a new array on every call, unlike Entitas, which caches the indices until a
        /// component is added or removed.
        /// </summary>
        public int[] GetComponentIndices() {
            var list = new List<int>();
            for (int i = 0; i < _components.Length; i++) {
                if (_components[i] != null) {
                    list.Add(i);
                }
            }
            return list.ToArray();
        }

        public bool HasComponent(int index) {
            return _components[index] != null;
        }

        public bool HasComponents(int[] indices) {
            for (int i = 0; i < indices.Length; i++) {
                if (_components[indices[i]] == null) {
                    return false;
                }
            }
            return true;
        }

        public bool HasAnyComponent(int[] indices) {
            for (int i = 0; i < indices.Length; i++) {
                if (_components[indices[i]] != null) {
                    return true;
                }
            }
            return false;
        }

        public void RemoveAllComponents() {
            _toStringCache = null;
            for (int i = 0; i < _components.Length; i++) {
                if (_components[i] != null) {
                    replaceComponent(i, null);
                }
            }
        }

        public Stack<IComponent> GetComponentPool(int index) {
            var pool = _componentPools[index];
            if (pool == null) {
                pool = new Stack<IComponent>();
                _componentPools[index] = pool;
            }
            return pool;
        }

        public IComponent CreateComponent(int index, Type type) {
            var pool = GetComponentPool(index);
            return pool.Count > 0 ? pool.Pop() : (IComponent)Activator.CreateInstance(type);
        }

        public T CreateComponent<T>(int index) where T : new() {
            var pool = GetComponentPool(index);
            return pool.Count > 0 ? (T)pool.Pop() : new T();
        }

        public void Retain(object owner) {
            _aerc.Retain(owner);
        }

        public void Release(object owner) {
            _aerc.Release(owner);
            if (_aerc.retainCount == 0 && OnEntityReleased != null) {
                OnEntityReleased(this);
            }
        }

        public void Destroy() {
            if (!_isEnabled) {
                throw new EntitasException("Cannot destroy " + this + "!", "Entity is already destroyed.");
            }
            if (OnDestroyEntity != null) {
                OnDestroyEntity(this);
            }
        }

        // Called by the context: disables the entity and strips its components.
        public void InternalDestroy() {
            _isEnabled = false;
            RemoveAllComponents();
            OnComponentAdded = null;
            OnComponentReplaced = null;
            OnComponentRemoved = null;
            OnDestroyEntity = null;
        }

        public void RemoveAllOnEntityReleasedHandlers() {
            OnEntityReleased = null;
        }

        /// <summary>
        /// Lists components by the names in contextInfo.componentNames, while Entitas writes each
        /// component's own ToString or its type name.
        /// </summary>
        public override string ToString() {
            if (_toStringCache == null) {
                var sb = new StringBuilder();
                sb.Append("Entity_").Append(_creationIndex).Append("(");
                var indices = GetComponentIndices();
                for (int i = 0; i < indices.Length; i++) {
                    if (i > 0) {
                        sb.Append(", ");
                    }
                    sb.Append(_contextInfo.componentNames[indices[i]]);
                }
                sb.Append(")");
                _toStringCache = sb.ToString();
            }
            return _toStringCache;
        }
    }
}
