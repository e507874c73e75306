// Stand-in for Entitas' entity indices (Entitas is not served by any registry): entities looked up by a key taken from a component, kept in step with a group.
using System;
using System.Collections.Generic;

namespace Entitas {

    public interface IEntityIndex {
        string name { get; }
        void Activate();
        void Deactivate();
    }

    public abstract class AbstractEntityIndex<TEntity, TKey> : IEntityIndex where TEntity : class, IEntity {
        protected readonly string _name;
        protected readonly IGroup<TEntity> _group;
        protected readonly Func<TEntity, IComponent, TKey> _getKey;

        protected AbstractEntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey) {
            _name = name;
            _group = group;
            _getKey = getKey;
        }

        public string name { get { return _name; } }

        public virtual void Activate() {
            _group.OnEntityAdded += onEntityAdded;
            _group.OnEntityRemoved += onEntityRemoved;
        }

        public virtual void Deactivate() {
            _group.OnEntityAdded -= onEntityAdded;
            _group.OnEntityRemoved -= onEntityRemoved;
            clear();
        }

        // Entities already in the group: the key comes from the group's component when it names one.
        protected void indexEntities() {
            var indices = _group.matcher.indices;
            foreach (var entity in _group.GetEntities()) {
                // Entitas passes null as the component when it indexes entities already in the
                // group. This stub passes the entity's component instead whenever the group's
                // matcher names exactly one index, and null otherwise.
                var component = indices.Length == 1 ? entity.GetComponent(indices[0]) : null;
                addEntity(_getKey(entity, component), entity);
            }
        }

        void onEntityAdded(IGroup<TEntity> group, TEntity entity, int index, IComponent component) {
            addEntity(_getKey(entity, component), entity);
        }

        void onEntityRemoved(IGroup<TEntity> group, TEntity entity, int index, IComponent component) {
            removeEntity(_getKey(entity, component), entity);
        }

        protected abstract void addEntity(TKey key, TEntity entity);
        protected abstract void removeEntity(TKey key, TEntity entity);
        protected abstract void clear();

        public override string ToString() {
            return _name;
        }
    }

    public class EntityIndex<TEntity, TKey> : AbstractEntityIndex<TEntity, TKey> where TEntity : class, IEntity {
        readonly Dictionary<TKey, HashSet<TEntity>> _index = new Dictionary<TKey, HashSet<TEntity>>();

        public EntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey) : base(name, group, getKey) {
            Activate();
        }

        public override void Activate() {
            base.Activate();
            indexEntities();
        }

        public HashSet<TEntity> GetEntities(TKey key) {
            HashSet<TEntity> entities;
            if (!_index.TryGetValue(key, out entities)) {
                entities = new HashSet<TEntity>();
                _index.Add(key, entities);
            }
            return entities;
        }

        protected override void addEntity(TKey key, TEntity entity) {
            if (GetEntities(key).Add(entity)) {
                entity.Retain(this);
            }
        }

        protected override void removeEntity(TKey key, TEntity entity) {
            if (GetEntities(key).Remove(entity)) {
                entity.Release(this);
            }
        }

        protected override void clear() {
            foreach (var entities in _index.Values) {
                foreach (var entity in entities) {
                    entity.Release(this);
                }
            }
            _index.Clear();
        }
    }

    public class PrimaryEntityIndex<TEntity, TKey> : AbstractEntityIndex<TEntity, TKey> where TEntity : class, IEntity {
        readonly Dictionary<TKey, TEntity> _index = new Dictionary<TKey, TEntity>();

        public PrimaryEntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey) : base(name, group, getKey) {
            Activate();
        }

        public override void Activate() {
            base.Activate();
            indexEntities();
        }

        public TEntity GetEntity(TKey key) {
            TEntity entity;
            _index.TryGetValue(key, out entity);
            return entity;
        }

        protected override void addEntity(TKey key, TEntity entity) {
            if (_index.ContainsKey(key)) {
                throw new EntitasException("Entity for key '" + key + "' already exists!",
                    "Only one entity for a primary key is allowed.");
            }
            _index.Add(key, entity);
            entity.Retain(this);
        }

        protected override void removeEntity(TKey key, TEntity entity) {
            TEntity current;
            // A key is dropped here only if it still maps to this same entity, so a removal
            // reported for another entity under that key leaves the entry in place. Entitas
            // removes the key without that check.
            if (_index.TryGetValue(key, out current) && current == entity) {
                _index.Remove(key);
                entity.Release(this);
            }
        }

        protected override void clear() {
            foreach (var entity in _index.Values) {
                entity.Release(this);
            }
            _index.Clear();
        }
    }
}
