using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Строка корпуса в дереве: можно привязать корпус к территории и добавить в него этаж.
/// </summary>
public interface IBuildingRow : IProjectRow
{
    /// <summary>
    /// Признак возможности добавления этажа.
    /// </summary>
    bool CanAddLevel { get; }

    /// <summary>
    /// Признак возможности импорта помещений из строительной модели.
    /// </summary>
    bool CanImportRooms { get; }

    /// <summary>
    /// Территория, к которой привязан корпус.
    /// </summary>
    DbAsuSystemElement Territory { get; }
}
