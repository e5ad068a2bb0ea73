using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// Строка дерева проекта, поддерживающая взятие <see cref="DbAsuNodeInstance">узлов</see> и <see cref="DbAsuCabinetDevice">устройств</see> в шкафы.
/// </summary>
public interface IControllerSourceRow : IProjectRow, IKeyedRow<TreeRowKey>
{
    /// <summary>
    /// <see cref="DbAsuNodeInstance">Узел</see>, который берётся в шкаф. <b>null</b> – в шкаф никакой узел не берётся.
    /// </summary>
    DbAsuNodeInstance? NodeToPlace { get; }

    /// <summary>
    /// <see cref="DbAsuCabinetDevice">Устройство</see>, которое берётся в шкаф. <b>null</b> – в шкаф такое устройство не берётся.
    /// </summary>
    DbAsuCabinetDevice? DeviceToMove { get; }

    /// <summary>
    /// <see cref="DbAsuNodeInstance">Устройство, установленное в шкаф</see>, которое берётся в шкаф. <b>null</b> – в шкаф такое устройство не берётся.
    /// </summary>
    DbAsuNodeInstance? MountedToPlace { get; }
}
