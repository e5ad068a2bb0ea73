using System.Collections;

namespace Prisarix.Studio.Solution;

/// <summary>
/// Untyped list of views; the indexer casts and returns null for entries that are not IView.
/// </summary>
class ViewList : IViews
{
    private readonly ArrayList _list = new();

    public IView this[int index]
    {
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

    public IEnumerator GetEnumerator()
    {
        return _list.GetEnumerator();
    }

    #endregion

    public bool Contains(IView view)
    {
        return _list.Contains(view);
    }

    public int Add(IView item)
    {
        // Returns the index at which the view was added.
        return _list.Add(item);
    }

    public void Remove(IView item)
    {
        _list.Remove(item);
    }
}
