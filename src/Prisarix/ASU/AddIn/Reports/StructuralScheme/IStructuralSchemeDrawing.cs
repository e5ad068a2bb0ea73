using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

/// <summary>
/// Чертёж структурных схем.
/// </summary>
public interface IStructuralSchemeDrawing
{
    /// <summary>
    /// Чертит схемы разделов.
    /// </summary>
    void Create(ImmutableArray<StructuralSection> sections);
}
