/*
 * Hands out one UndoContext per key object, created on first request with the shared stack size
 * and reused afterwards.
 */
using System.Collections;
using Prisarix.Studio.Utils;

namespace Prisarix.Studio.Solution
{
  public class UndoManager
  {
    private readonly int _stackMaxSize;
    private readonly Hashtable _objToUndoContext;

    public UndoContext CurrentContext
    {
      get;
      set;
    }

    public UndoManager(int stackSize)
    {
      _stackMaxSize = stackSize;
      _objToUndoContext = new Hashtable();
    }

    /// <summary>
    /// Keys are matched by the object's Equals and GetHashCode.
    /// </summary>
    public UndoContext GetContext(object obj)
    {
      if (!_objToUndoContext.ContainsKey(obj))
      {
        _objToUndoContext.Add(obj, new UndoContext(_stackMaxSize));
      }

      return _objToUndoContext[obj] as UndoContext;
    }
  }
}
