// Stand-in for Xbim, written from the callers: the instances of an in-memory model.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;

namespace Xbim.Ifc
{
    /// <summary>
    /// Instances by label, and by class so that OfType only visits the classes that match.
    /// </summary>
    internal sealed class EntityCollection : IEntityCollection
    {
        private readonly IfcStore _store;
        private readonly Dictionary<int, PersistEntity> _byLabel = new Dictionary<int, PersistEntity>();
        private readonly Dictionary<Type, List<PersistEntity>> _byType = new Dictionary<Type, List<PersistEntity>>();
        private int _nextLabel = 1;

        public EntityCollection(IfcStore store)
        {
            _store = store;
        }

        public int Count => _byLabel.Count;

        public IPersistEntity this[int label] => _byLabel.TryGetValue(label, out var entity) ? entity : null;

        /// <summary>
        /// Makes an entity in the open transaction; the init action runs after the model has filled
        /// in its own values (global id and owner history of rooted entities).
        /// </summary>
        public T New<T>(Action<T> init = null) where T : IPersistEntity
        {
            var entity = (T)New(typeof(T));
            init?.Invoke(entity);
            return entity;
        }

        public IPersistEntity New(Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            if (!_store.InTransaction)
                throw new InvalidOperationException("An entity can only be created inside a transaction.");
            if (type.IsAbstract || type.IsInterface || !typeof(PersistEntity).IsAssignableFrom(type))
                throw new ArgumentException($"'{type.FullName}' is not an entity type that can be instantiated.", nameof(type));
            var entity = (PersistEntity)Activator.CreateInstance(type);
            Add(entity, _nextLabel++);
            _store.Log(() => Remove(entity));
            entity.OnCreated();
            return entity;
        }

        /// <summary>
        /// Makes an entity the model needs for itself (owner history, default user), outside any
        /// transaction and never undone.
        /// </summary>
        internal T NewInternal<T>() where T : PersistEntity, new()
        {
            var entity = new T();
            Add(entity, _nextLabel++);
            entity.OnCreated();
            return entity;
        }

        /// <summary>
        /// Adds an entity read from a file under its label in the file.
        /// </summary>
        internal void AddRead(PersistEntity entity, int label)
        {
            Add(entity, label);
            _nextLabel = Math.Max(_nextLabel, label + 1);
        }

        private void Add(PersistEntity entity, int label)
        {
            entity.EntityLabel = label;
            entity.Store = _store;
            _byLabel[label] = entity;
            if (!_byType.TryGetValue(entity.GetType(), out var list))
            {
                list = new List<PersistEntity>();
                _byType.Add(entity.GetType(), list);
            }
            list.Add(entity);
        }

        internal void Remove(PersistEntity entity)
        {
            if (!_byLabel.Remove(entity.EntityLabel))
                return;
            if (_byType.TryGetValue(entity.GetType(), out var list))
                list.Remove(entity);
            entity.Store = null;
        }

        internal void Clear()
        {
            _byLabel.Clear();
            _byType.Clear();
        }

        public IEnumerable<T> OfType<T>()
        {
            foreach (var pair in _byType.ToList())
            {
                if (!typeof(T).IsAssignableFrom(pair.Key))
                    continue;
                foreach (var entity in pair.Value.ToList())
                    yield return (T)(object)entity;
            }
        }

        public T FirstOrDefault<T>() => OfType<T>().FirstOrDefault();

        public IEnumerator<IPersistEntity> GetEnumerator()
            => _byLabel.Values.OrderBy(e => e.EntityLabel).Cast<IPersistEntity>().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
