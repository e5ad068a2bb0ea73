using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.ProjectEditor.Roles;

/// <summary>
/// Строка элемента проекта, в котором могут жить шкафы: на нее можно добавить шкаф.
/// </summary>
public interface ICabinetHostRow : IProjectRow
{
    /// <summary>
    /// Элемент проекта, в который ложатся шкафы.
    /// </summary>
    DbAsuSystemElement ElementForCabinet { get; }
}
