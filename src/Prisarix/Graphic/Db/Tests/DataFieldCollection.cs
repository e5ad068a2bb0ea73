/*
 * Collection of data fields backed by a list given to the constructor. Enumeration and Count read
 * that list directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Studio.Tree;


namespace Prisarix.Graphic.Db.Tests;

public class DataFieldCollection : IDataFieldCollection
{
    private readonly List<IDataField> _fields;
    /// <summary>
    /// The list is kept by reference, not copied, so later changes made to it through the caller's
    /// reference show up here. A null list is not rejected at construction.
    /// </summary>
    public DataFieldCollection(List<IDataField> fields)
    {
        _fields = fields;
    }

    #region IList Members

    /// <summary>
    /// Both the generic and the non-generic enumerators come from the same list, so they yield the
    /// same fields in the same order.
    /// </summary>
    public IEnumerator<IDataField> GetEnumerator() => _fields.GetEnumerator();
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _fields.GetEnumerator();

    /// <summary>
    /// Count is the live count of the wrapped list.
    /// </summary>
    public int Count => _fields.Count;
    public bool IsReadOnly => throw new NotImplementedException();

    #endregion

    public IDataField this[string name] => throw new NotImplementedException();

    public IDataField this[int index] => throw new NotImplementedException();

    IDataField IList<IDataField>.this[int index] { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

    public event EventHandler<ItemCollectionChangeEventArgs> CollectionChanged;

    event NotifyCollectionChangedEventHandler INotifyCollectionChanged.CollectionChanged {
        add => throw new NotImplementedException();
        remove => throw new NotImplementedException();
    }

    public void Add(IDataField item) => throw new NotImplementedException();

    public void BeginUpdate()
    {
        throw new NotImplementedException();
    }

    public void Clear()
    {
        throw new NotImplementedException();
    }

    public bool Contains(IDataField item)
    {
        throw new NotImplementedException();
    }

    public void CopyTo(IDataField[] array, int arrayIndex)
    {
        throw new NotImplementedException();
    }

    public void EndUpdate()
    {
        throw new NotImplementedException();
    }

    public int IndexOf(IDataField item)
    {
        throw new NotImplementedException();
    }

    public void Insert(int index, IDataField item)
    {
        throw new NotImplementedException();
    }

    public bool Remove(IDataField item)
    {
        throw new NotImplementedException();
    }

    public void Remove(Func<IDataField, bool> predicate)
    {
        throw new NotImplementedException();
    }

    public void RemoveAt(int index)
    {
        throw new NotImplementedException();
    }

    public event PropertyChangedEventHandler PropertyChanged;
}
