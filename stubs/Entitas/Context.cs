// Stand-in for Entitas' context (Entitas is not served by any registry): creates, reuses and destroys entities, keeps groups and entity indices up to date.
using System;
using System.Collections.Generic;

namespace Entitas {

    public class ContextInfo {
        public readonly string name;
        public readonly string[] componentNames;
        public readonly Type[] componentTypes;

        public ContextInfo(string name, string[] componentNames, Type[] componentTypes) {
            this.name = name;
            this.componentNames = componentNames;
            this.componentTypes = componentTypes;
        }

        internal static ContextInfo CreateDefault(int totalComponents) {
            var names = new string[totalComponents];
            for (int i = 0; i < names.Length; i++) {
                names[i] = "Index " + i;
            }
            return new ContextInfo("Unnamed Context", names, null);
        }
    }

    public interface IContexts {
        IContext[] allContexts { get; }
    }

    public delegate void ContextEntityChanged(IContext context, IEntity entity);
    public delegate void ContextGroupChanged(IContext context, IGroup group);

    public interface IContext {
        event ContextEntityChanged OnEntityCreated;
        event ContextEntityChanged OnEntityWillBeDestroyed;
        event ContextEntityChanged OnEntityDestroyed;
        event ContextGroupChanged OnGroupCreated;

        int totalComponents { get; }
        Stack<IComponent>[] componentPools { get; }
        ContextInfo contextInfo { get; }
        int count { get; }
        int reusableEntitiesCount { get; }
        int retainedEntitiesCount { get; }

        void DestroyAllEntities();
        void AddEntityIndex(IEntityIndex entityIndex);
        IEntityIndex GetEntityIndex(string name);
        void ResetCreationIndex();
        void ClearComponentPool(int index);
        void ClearComponentPools();
        void Reset();
    }

    public interface IContext<TEntity> : IContext where TEntity : class, IEntity {
        TEntity CreateEntity();
        bool HasEntity(TEntity entity);
        TEntity[] GetEntities();
        IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher);
    }

    /// <summary>
    /// Every failure here throws a plain EntitasException, unlike Entitas, which throws subclasses
    /// such as ContextInfoException or ContextDoesNotContainEntityException, so code that catches
    /// those subclasses catches nothing here.
    /// </summary>
    public class Context<TEntity> : IContext<TEntity> where TEntity : class, IEntity {
        public event ContextEntityChanged OnEntityCreated;
        public event ContextEntityChanged OnEntityWillBeDestroyed;
        public event ContextEntityChanged OnEntityDestroyed;
        public event ContextGroupChanged OnGroupCreated;

        readonly int _totalComponents;
        readonly Stack<IComponent>[] _componentPools;
        readonly ContextInfo _contextInfo;
        readonly Func<IEntity, IAERC> _aercFactory;
        readonly HashSet<TEntity> _entities = new HashSet<TEntity>();
        readonly Stack<TEntity> _reusableEntities = new Stack<TEntity>();
        readonly HashSet<TEntity> _retainedEntities = new HashSet<TEntity>();
        readonly Dictionary<IMatcher<TEntity>, IGroup<TEntity>> _groups = new Dictionary<IMatcher<TEntity>, IGroup<TEntity>>();
        readonly List<IGroup<TEntity>>[] _groupsForIndex;
        readonly Dictionary<string, IEntityIndex> _entityIndices = new Dictionary<string, IEntityIndex>();
        readonly List<GroupChanged<TEntity>> _groupChangedBuffer = new List<GroupChanged<TEntity>>();

        readonly EntityComponentChanged _cachedComponentChanged;
        readonly EntityComponentReplaced _cachedComponentReplaced;
        readonly EntityEvent _cachedEntityReleased;
        readonly EntityEvent _cachedDestroyEntity;

        int _creationIndex;
        TEntity[] _entitiesCache;

        public Context(int totalComponents) : this(totalComponents, 0, null, null) {
        }

        public Context(int totalComponents, int startCreationIndex, ContextInfo contextInfo, Func<IEntity, IAERC> aercFactory) {
            _totalComponents = totalComponents;
            _creationIndex = startCreationIndex;
            if (contextInfo != null) {
                _contextInfo = contextInfo;
                if (contextInfo.componentNames.Length != totalComponents) {
                    throw new EntitasException("Invalid ContextInfo for '" + contextInfo.name + "'!\nExpected " + totalComponents
                        + " componentName(s) but got " + contextInfo.componentNames.Length + ".",
                        "The componentNames of the ContextInfo must have the length of totalComponents.");
                }
            } else {
                _contextInfo = ContextInfo.CreateDefault(totalComponents);
            }
            _aercFactory = aercFactory ?? (entity => new SafeAERC(entity));
            _componentPools = new Stack<IComponent>[totalComponents];
            _groupsForIndex = new List<IGroup<TEntity>>[totalComponents];

            _cachedComponentChanged = updateGroupsComponentAddedOrRemoved;
            _cachedComponentReplaced = updateGroupsComponentReplaced;
            _cachedEntityReleased = onEntityReleased;
            _cachedDestroyEntity = onDestroyEntity;
        }

        public int totalComponents { get { return _totalComponents; } }
        public Stack<IComponent>[] componentPools { get { return _componentPools; } }
        public ContextInfo contextInfo { get { return _contextInfo; } }
        public int count { get { return _entities.Count; } }
        public int reusableEntitiesCount { get { return _reusableEntities.Count; } }
        public int retainedEntitiesCount { get { return _retainedEntities.Count; } }

        public virtual TEntity CreateEntity() {
            TEntity entity;
            if (_reusableEntities.Count > 0) {
                entity = _reusableEntities.Pop();
                entity.Reactivate(_creationIndex++);
            } else {
                entity = Activator.CreateInstance<TEntity>();
                entity.Initialize(_creationIndex++, _totalComponents, _componentPools, _contextInfo, _aercFactory(entity));
            }

            _entities.Add(entity);
            entity.Retain(this);
            _entitiesCache = null;
            entity.OnComponentAdded += _cachedComponentChanged;
            entity.OnComponentRemoved += _cachedComponentChanged;
            entity.OnComponentReplaced += _cachedComponentReplaced;
            entity.OnEntityReleased += _cachedEntityReleased;
            entity.OnDestroyEntity += _cachedDestroyEntity;

            if (OnEntityCreated != null) {
                OnEntityCreated(this, entity);
            }
            return entity;
        }

        public void DestroyAllEntities() {
            var entities = GetEntities();
            for (int i = 0; i < entities.Length; i++) {
                entities[i].Destroy();
            }
            _entities.Clear();

            if (_retainedEntities.Count != 0) {
                throw new EntitasException("'" + this + "' detected retained entities although all entities got destroyed!",
                    "Did you release all entities? Try calling systems.DeactivateReactiveSystems() before calling context.DestroyAllEntities().");
            }
        }

        public bool HasEntity(TEntity entity) {
            return _entities.Contains(entity);
        }

        public TEntity[] GetEntities() {
            if (_entitiesCache == null) {
                _entitiesCache = new TEntity[_entities.Count];
                _entities.CopyTo(_entitiesCache);
            }
            return _entitiesCache;
        }

        public TEntity[] GetEntities(IMatcher<TEntity> matcher) {
            return GetGroup(matcher).GetEntities();
        }

        public IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher) {
            IGroup<TEntity> group;
            if (!_groups.TryGetValue(matcher, out group)) {
                group = new Group<TEntity>(matcher);
                var entities = GetEntities();
                for (int i = 0; i < entities.Length; i++) {
                    group.HandleEntitySilently(entities[i]);
                }
                _groups.Add(matcher, group);

                var indices = matcher.indices;
                for (int i = 0; i < indices.Length; i++) {
                    var index = indices[i];
                    if (_groupsForIndex[index] == null) {
                        _groupsForIndex[index] = new List<IGroup<TEntity>>();
                    }
                    _groupsForIndex[index].Add(group);
                }

                if (OnGroupCreated != null) {
                    OnGroupCreated(this, group);
                }
            }
            return group;
        }

        public void AddEntityIndex(IEntityIndex entityIndex) {
            if (_entityIndices.ContainsKey(entityIndex.name)) {
                throw new EntitasException("Cannot add EntityIndex '" + entityIndex.name + "' to context '" + this + "'!",
                    "An EntityIndex with this name has already been added.");
            }
            _entityIndices.Add(entityIndex.name, entityIndex);
        }

        public IEntityIndex GetEntityIndex(string name) {
            IEntityIndex entityIndex;
            if (!_entityIndices.TryGetValue(name, out entityIndex)) {
                throw new EntitasException("Cannot get EntityIndex '" + name + "' from context '" + this + "'!",
                    "No EntityIndex with this name has been added.");
            }
            return entityIndex;
        }

        public void ResetCreationIndex() {
            _creationIndex = 0;
        }

        public void ClearComponentPool(int index) {
            var pool = _componentPools[index];
            if (pool != null) {
                pool.Clear();
            }
        }

        public void ClearComponentPools() {
            for (int i = 0; i < _componentPools.Length; i++) {
                ClearComponentPool(i);
            }
        }

        public void Reset() {
            DestroyAllEntities();
            ResetCreationIndex();
        }

        public override string ToString() {
            return _contextInfo.name;
        }

        // Every group is brought up to date before any group event runs, so handlers see consistent groups.
        void updateGroupsComponentAddedOrRemoved(IEntity entity, int index, IComponent component) {
            var groups = _groupsForIndex[index];
            if (groups == null) {
                return;
            }
            var tEntity = (TEntity)entity;
            var events = _groupChangedBuffer.Count == 0 ? _groupChangedBuffer : new List<GroupChanged<TEntity>>();
            for (int i = 0; i < groups.Count; i++) {
                events.Add(groups[i].HandleEntity(tEntity));
            }
            for (int i = 0; i < events.Count; i++) {
                if (events[i] != null) {
                    events[i](groups[i], tEntity, index, component);
                }
            }
            events.Clear();
        }

        void updateGroupsComponentReplaced(IEntity entity, int index, IComponent previousComponent, IComponent newComponent) {
            var groups = _groupsForIndex[index];
            if (groups == null) {
                return;
            }
            var tEntity = (TEntity)entity;
            for (int i = 0; i < groups.Count; i++) {
                groups[i].UpdateEntity(tEntity, index, previousComponent, newComponent);
            }
        }

        void onEntityReleased(IEntity entity) {
            if (entity.isEnabled) {
                throw new EntitasException("Cannot release " + entity + "!", "Entity is not destroyed yet.");
            }
            var tEntity = (TEntity)entity;
            entity.RemoveAllOnEntityReleasedHandlers();
            _retainedEntities.Remove(tEntity);
            _reusableEntities.Push(tEntity);
        }

        void onDestroyEntity(IEntity entity) {
            var tEntity = (TEntity)entity;
            if (!_entities.Remove(tEntity)) {
                throw new EntitasException("'" + this + "' cannot destroy " + tEntity + "!",
                    "This entity does not belong to this context.");
            }
            _entitiesCache = null;

            if (OnEntityWillBeDestroyed != null) {
                OnEntityWillBeDestroyed(this, tEntity);
            }
            tEntity.InternalDestroy();
            if (OnEntityDestroyed != null) {
                OnEntityDestroyed(this, tEntity);
            }

            if (tEntity.retainCount == 1) {
                // Only the context holds it: straight back to the pool.
                tEntity.OnEntityReleased -= _cachedEntityReleased;
                _reusableEntities.Push(tEntity);
                tEntity.Release(this);
                tEntity.RemoveAllOnEntityReleasedHandlers();
            } else {
                _retainedEntities.Add(tEntity);
                tEntity.Release(this);
            }
        }
    }
}
