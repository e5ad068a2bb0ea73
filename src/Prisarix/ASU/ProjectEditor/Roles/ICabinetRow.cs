using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.ProjectEditor.Roles;

/// <summary>
/// Строка шкафа в дереве: можно добавить в шкаф устройство.
/// </summary>
public interface ICabinetRow : IProjectRow
{
    /// <summary>
    /// Шкаф проекта.
    /// </summary>
    DbAsuCabinet Cabinet { get; }
}
