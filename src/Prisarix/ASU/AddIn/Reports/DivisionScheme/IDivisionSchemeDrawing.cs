using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.DivisionScheme;

/// <summary>
/// Чертёж схемы деления.
/// </summary>
public interface IDivisionSchemeDrawing
{
    /// <summary>
    /// Чертит схему.
    /// </summary>
    void Create(ImmutableArray<DivisionSchemeBlock> blocks);
}
