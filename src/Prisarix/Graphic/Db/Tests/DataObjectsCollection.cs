/*
 * Collection of data objects backed by a list given to the constructor. Enumeration, Count and
 * CopyTo go to that list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Studio.Tree;

namespace Prisarix.Graphic.Db.Tests;

public class DataObjectsCollection : IDataObjectCollection
{
    private readonly List<IDataObject> _objects;

    /// <summary>
    /// The list is stored by reference, not copied, so later changes made to it through the
    /// caller's reference show up in enumeration and Count.
    /// </summary>
    public DataObjectsCollection(List<IDataObject> objects)
    {
        _objects = objects;
    }

    public IEnumerator<IDataObject> GetEnumerator() => _objects.GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _objects.GetEnumerator();

    public void Add(IDataObject item) => throw new NotImplementedException();
    

    public void Clear() => throw new NotImplementedException();
    public bool Contains(IDataObject item) => throw new NotImplementedException();

    /// <summary>
    /// Delegates to List.CopyTo, which throws for a null array or a negative index, and when the
    /// array lacks room from arrayIndex for all items.
    /// </summary>
    public void CopyTo(IDataObject[] array, int arrayIndex) => _objects.CopyTo(array, arrayIndex);

    public bool Remove(IDataObject item) => throw new NotImplementedException();

    /// <summary>
    /// Count is the live count of the wrapped list.
    /// </summary>
    public int Count => _objects.Count;
    /// <summary>
    /// Get-only and never assigned, so it always reports false.
    /// </summary>
    public bool IsReadOnly { get; }
    public int IndexOf(IDataObject item) => throw new NotImplementedException();
    public void Insert(int index, IDataObject item) => throw new NotImplementedException();

    public void RemoveAt(int index) => throw new NotImplementedException();

    /// <summary>
    /// Both indexers are explicit interface implementations, so they are reached only through an
    /// IItemCollection reference.
    /// </summary>
    IDataObject IItemCollection<IDataObject>.this[int index] => throw new NotImplementedException();

    IDataObject IItemCollection<IDataObject>.this[string name] => throw new NotImplementedException();

    event EventHandler<ItemCollectionChangeEventArgs> IItemCollection<IDataObject>.CollectionChanged {
        add => throw new NotImplementedException();
        remove => throw new NotImplementedException();
    }

    public void BeginUpdate() => throw new NotImplementedException();

    public void EndUpdate() => throw new NotImplementedException();

    public void Remove(Func<IDataObject, bool> predicate) => throw new NotImplementedException();

    IDataObject IList<IDataObject>.this[int index] { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

    event System.Collections.Specialized.NotifyCollectionChangedEventHandler System.Collections.Specialized.INotifyCollectionChanged.CollectionChanged {
        add => throw new NotImplementedException();
        remove => throw new NotImplementedException();
    }

    public event PropertyChangedEventHandler PropertyChanged;
}
