/*
 * Stores views in an untyped ArrayList and gives access by index, count and membership, with add
 * and remove. Add returns the new entry's index as reported by ArrayList.Add.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Studio.Solution;

class ViewList : IViews, IEnumerable<IView>
{
    private readonly ArrayList _list = new();

    public IView this[int index]
    {
        // The as cast yields null for an entry that is not a view.
        get { return _list[index] as IView; }
        set { _list[index] = value; }
    }

    #region IViewCollection Members

    public int Count
    {
        get { return _list.Count; }
    }

    #endregion

    #region IEnumerable Members

    /// <summary>
    /// The entries as views; a non-view entry is null here, as the indexer gives it.
    /// </summary>
    public IEnumerator<IView> GetEnumerator()
    {
        return _list.Cast<object>().Select(item => item as IView).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        // The non-generic enumerator yields the raw entries without converting them.
        return _list.GetEnumerator();
    }

    #endregion

    public bool Contains(IView view)
    {
        return _list.Contains(view);
    }

    public int Add(IView item)
    {
        return _list.Add(item);
    }

    public void Remove(IView item)
    {
        _list.Remove(item);
    }
}
