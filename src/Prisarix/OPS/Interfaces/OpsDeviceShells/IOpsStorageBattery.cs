/*
 * Declares the storage battery as a specification object whose Db member is typed
 * DbOpsStorageBattery. Its spec-table text and category come from localization keys.
 */
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Localization;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{
    [SpecTable(Text = ObjectLibOpsLocalizationDictionary.StorageBatteryDescription, Category = ObjectLibOpsLocalizationDictionary.Battery)]
    public interface IOpsStorageBattery : IDbSpecificationObject
    {
        [SpecField(Text = PlatformLocalizationDictionary.standard)]
        DbOpsStorageBattery Db { get; }
    }
}
