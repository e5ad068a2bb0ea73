using Prisarix.Data;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Heating.Nets.Radiators;
using System.Collections.Generic;

namespace Prisarix.Heating.Nets.Module;

/// <summary>
/// Moves radiator data between drawing objects and database device nodes.
/// </summary>
public interface IHtDeviceNodeService {
    /// <summary>
    /// Gathers the heating device nodes placed on floors.
    /// </summary>
    ICollection<DeviceItemOnFloor> CollectHtDeviceNodes();

    /// <summary>
    /// Exports every radiator in the list, each through the single-radiator export.
    /// </summary>
    void ExportRadiators(List<Radiator> radiators);

    /// <summary>
    /// Экспорт радиатора
    /// </summary>
    /// <param name="source"> если source == null -> контейнер для source создается автоматически</param>
    DbHtDeviceNode ExportRadiator(Radiator radiator, bool generateName = true, IDataTypedSource source = null);

    /// <summary>
    /// Imports radiator data from one database device node into each radiator in the list.
    /// </summary>
    void ImportRadiators(List<Radiator> radiators, DbHtDeviceNode htDeviceNode);

    void ImportRadiator(Radiator radiator, DbHtDeviceNode device);
}
