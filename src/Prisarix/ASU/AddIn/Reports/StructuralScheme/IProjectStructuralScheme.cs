using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

/// <summary>
/// Структурная схема проекта.
/// </summary>
public interface IProjectStructuralScheme
{
    /// <summary>
    /// Собирает разделы структурной схемы.
    /// </summary>
    ImmutableArray<StructuralSection> Collect();
}
