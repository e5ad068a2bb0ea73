namespace Prisarix.Studio.DocCore
{
  /// <summary>
  /// Decides which objects go into a built document (a report, a specification).
  /// </summary>
  public interface IDocumentObjectsFilter
  {
    /// <summary>
    /// True when the object is used in the document.
    /// </summary>
    bool UseObjectInDocument(object obj);
  }
}
