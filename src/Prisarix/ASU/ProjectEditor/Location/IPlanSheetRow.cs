using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Строка планшета в дереве.
/// </summary>
public interface IPlanSheetRow : IProjectRow
{
    /// <summary>
    /// Лист плана, который открывает эта строка.
    /// </summary>
    PlanSheet PlanSheet { get; }
}
