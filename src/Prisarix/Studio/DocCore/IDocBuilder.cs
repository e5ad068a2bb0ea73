using System.Collections;

namespace Prisarix.Studio.DocCore
{
  /// <summary>
  /// Builds a document from objects by a document pattern.
  /// </summary>
  public interface IDocBuilder
  {
    /// <summary>
    /// Builds the document of the given type from the root objects by the named pattern; null when
    /// the pattern cannot be loaded.
    /// </summary>
    DocReport BuildDocument(IEnumerable rootItems, string docPatternName, string docType);
  }
}
