/*
 * Presents a list of IDataTypedSource as an IDataTypedSourceCollection, in the Tests namespace.
 * Only enumeration and the two explicit lookups, by System.Type and by IDataType, use the list.
 * Every other member that goes through the list throws NotImplementedException. Count and
 * IsReadOnly are never assigned, so they keep their defaults. The stored list is the caller's own
 * instance, so later changes to it show up in enumeration and lookups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Prisarix.Data;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Graphic.Db.Tests
{
    public class DataTypedSourceCollection : IDataTypedSourceCollection
    {
        /// <summary>
        /// Holds the constructor's list reference as given, without copying it. A null list makes
        /// enumeration and lookups throw NullReferenceException.
        /// </summary>
        private readonly List<IDataTypedSource> _tables;
        public DataTypedSourceCollection(List<IDataTypedSource> tables)
        {
            _tables = tables;
        }

        /// <summary>
        /// Both GetEnumerator methods return the List enumerator. Changing the list while a loop
        /// runs over it causes InvalidOperationException on the next step.
        /// </summary>
        public IEnumerator<IDataTypedSource> GetEnumerator()
        {
            return _tables.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _tables.GetEnumerator();
        }

        public void Add(IDataTypedSource item)
        {
            throw new System.NotImplementedException();
        }

        public void Clear()
        {
            throw new System.NotImplementedException();
        }

        public bool Contains(IDataTypedSource item)
        {
            throw new System.NotImplementedException();
        }

        public void CopyTo(IDataTypedSource[] array, int arrayIndex)
        {
            throw new System.NotImplementedException();
        }

        public bool Remove(IDataTypedSource item)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Count is never assigned and is always 0, even when enumeration yields tables. Callers
        /// must enumerate, not test Count, to see the contents.
        /// </summary>
        public int Count { get; }
        public bool IsReadOnly { get; }
        public int IndexOf(IDataTypedSource item)
        {
            throw new System.NotImplementedException();
        }

        public void Insert(int index, IDataTypedSource item)
        {
            throw new System.NotImplementedException();
        }

        public void RemoveAt(int index)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The int and string indexers throw, so tables can be reached only through enumeration or
        /// the Type and IDataType lookups below.
        /// </summary>
        IDataTypedSource IItemCollection<IDataTypedSource>.this[int index] => throw new NotImplementedException();

        IDataTypedSource IItemCollection<IDataTypedSource>.this[string name] => throw new NotImplementedException();

        event System.EventHandler<ItemCollectionChangeEventArgs> IItemCollection<IDataTypedSource>.CollectionChanged
        {
            add { throw new System.NotImplementedException(); }
            remove { throw new System.NotImplementedException(); }
        }

        public void BeginUpdate()
        {
            throw new System.NotImplementedException();
        }

        public void EndUpdate()
        {
            throw new System.NotImplementedException();
        }

        public void Remove(System.Func<IDataTypedSource, bool> predicate)
        {
            throw new System.NotImplementedException();
        }

        IDataTypedSource IList<IDataTypedSource>.this[int index]
        {
            get => throw new NotImplementedException();
            set => throw new NotImplementedException();
        }

        event NotifyCollectionChangedEventHandler INotifyCollectionChanged.CollectionChanged
        {
            add => throw new NotImplementedException();
            remove => throw new NotImplementedException();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Scans the list in order and returns the first table whose DataType.Type equals the given
        /// type, or null if none matches. For example, with tables [A(Type=Foo), B(Type=Bar)],
        /// looking up Bar checks A, then returns B. Any table reached before a match with a null
        /// DataType throws NullReferenceException.
        /// </summary>
        IDataTypedSource IDataTypedSourceCollection.this[System.Type type] => _tables.FirstOrDefault(x => x.DataType.Type == type);
        /// <summary>
        /// Compares the DataType instances with ==, which for interface-typed operands means
        /// reference equality. A different IDataType object that describes the same type does not
        /// match, and the result is null.
        /// </summary>
        IDataTypedSource IDataTypedSourceCollection.this[IDataType dataType] => _tables.FirstOrDefault(x => x.DataType == dataType);
    }
}
