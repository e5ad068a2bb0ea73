using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.DivisionScheme;

/// <summary>
/// Иерархия элементов проекта для схемы деления.
/// </summary>
public interface IProjectDivision
{
    /// <summary>
    /// Собирает блоки схемы деления.
    /// </summary>
    ImmutableArray<DivisionSchemeBlock> Collect();
}
