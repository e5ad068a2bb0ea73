using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Схема автоматизации проекта, собранная из проектных данных.
/// </summary>
public interface IProjectAutomationScheme
{
    /// <summary>
    /// Собирает документы по всем узлам проекта.
    /// </summary>
    ImmutableArray<AutomationSchemeDocument> CollectAll();

    /// <summary>
    /// Собирает документы по выбранным узлам.
    /// </summary>
    ImmutableArray<AutomationSchemeDocument> Collect(ImmutableArray<int> nodeIds);

    /// <summary>
    /// Собирает документ по листу.
    /// </summary>
    AutomationSchemeDocument CollectOnPaper(int paperId);
}
