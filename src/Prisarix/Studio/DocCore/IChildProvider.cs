using System.Collections;

namespace Prisarix.Studio.DocCore
{
  /// <summary>
  /// Gives the child objects of a document object, for the records nested under its record.
  /// </summary>
  public interface IChildProvider
  {
    /// <summary>
    /// Child objects of the object; an empty list when it has none.
    /// </summary>
    IList GetChildren(object obj);
  }
}
