using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Строка‑уровень в дереве расположения. Необязательные уровни отдаются
/// реализациями по умолчанию и равны <see langword="null"/>.
/// </summary>
public interface ILevelRow : IProjectRow, IKeyedRow<TreeRowKey>
{
    /// <summary>Уровень, к которому относятся помещения этой строки.</summary>
    DbSpatialLevel? LevelForRooms { get; }

    /// <summary>
    /// Уровень, к которому привязываются планы; по умолчанию его нет.
    /// </summary>
    DbSpatialLevel? LevelForPlans { get; }

    /// <summary>
    /// Уровень переходов; по умолчанию его нет.
    /// </summary>
    DbSpatialLevel? LevelForTransitions { get; }

    /// <summary>
    /// Уровень, который можно скопировать; по умолчанию его нет.
    /// </summary>
    DbSpatialLevel? LevelToCopy { get; }
}
