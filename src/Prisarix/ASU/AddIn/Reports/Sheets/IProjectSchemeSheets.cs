using Prisarix.ASU.Core.ProjectModel.Schemes;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
/// Листы схем проекта.
/// </summary>
public interface IProjectSchemeSheets
{
    /// <summary>
    /// Открывает вкладку схемы.
    /// </summary>
    int? Open(SchemePartKey part, string name);

    /// <summary>
    /// Показывает лист.
    /// </summary>
    bool Show(int paperId);
}
