// Stand-in for Xbim, written from the callers: the list attribute of an entity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Xbim.Common
{
    /// <summary>
    /// A list attribute (SET or LIST in the schema) of an entity.
    /// </summary>
    public interface IItemSet<T> : IList<T>
    {
        void AddRange(IEnumerable<T> values);
    }

    /// <summary>
    /// Each change leaves its inverse as an undo step in the open transaction of the owner's model.
    /// </summary>
    internal sealed class ItemSet<T> : IItemSet<T>, IRawList
    {
        private readonly List<T> _items = new List<T>();
        private readonly PersistEntity _owner;

        public ItemSet(PersistEntity owner)
        {
            _owner = owner;
        }

        public T this[int index]
        {
            get => _items[index];
            set
            {
                var old = _items[index];
                Log(() => _items[index] = old);
                _items[index] = value;
            }
        }

        public int Count => _items.Count;

        public bool IsReadOnly => false;

        public void Add(T item)
        {
            _items.Add(item);
            var index = _items.Count - 1;
            Log(() => _items.RemoveAt(index));
        }

        public void AddRange(IEnumerable<T> values)
        {
            if (values == null)
                throw new ArgumentNullException(nameof(values));
            foreach (var value in values)
                Add(value);
        }

        public void Clear()
        {
            var old = _items.ToArray();
            Log(() =>
            {
                _items.Clear();
                _items.AddRange(old);
            });
            _items.Clear();
        }

        public bool Contains(T item) => _items.Contains(item);

        public void CopyTo(T[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();

        public int IndexOf(T item) => _items.IndexOf(item);

        public void Insert(int index, T item)
        {
            _items.Insert(index, item);
            Log(() => _items.RemoveAt(index));
        }

        public bool Remove(T item)
        {
            var index = _items.IndexOf(item);
            if (index < 0)
                return false;
            RemoveAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            var old = _items[index];
            _items.RemoveAt(index);
            Log(() => _items.Insert(index, old));
        }

        Type IRawList.ItemType => typeof(T);

        void IRawList.AddRaw(object item) => _items.Add((T)item);

        private void Log(Action undo) => _owner?.Store?.Log(undo);
    }

    /// <summary>
    /// Untyped access for the STEP reader, which fills lists without undo steps.
    /// </summary>
    internal interface IRawList : IEnumerable
    {
        Type ItemType { get; }

        void AddRaw(object item);
    }
}
