/*
 * Declares an OPS device that can hold batteries. It exposes whether batteries are connected, the
 * battery record and a read-only battery count listed under the specification category.
 */
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Reflection;

namespace Prisarix.OPS.Interfaces.OpsSubjectArea;

public interface IBatteryCompartment : IOpsDevice
{
    #region Свойства
    /// <summary>
    /// Признак подключения батарей
    /// </summary>
    bool HasBatteries { get; }

    /// <summary>
    /// Батарея из таблицы OpsBatteriesGoodTable  
    /// </summary>
    DbOpsStorageBattery Battery { get; }


    [Property(Text = Localization.ObjectLibOpsLocalizationDictionary.kBatteriesCount
           , Category = PlatformLocalizationDictionary.Specification)]
    int BatteryCount { get; }

    #endregion Свойства
}
