/*
 * Defines the box shell contract by joining the device, bus-device and area-object interfaces and
 * adding a Db member typed DbOpsBox.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Common.Guard;
using Prisarix.OPS.Db.DbTables.DbObjects;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.SCS;
using Prisarix.CAE.Localization;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff
{
    [SpecTable(Text = ObjectLibOpsLocalizationDictionary.StandardOpsDescription, Category = CaeProjectLocalizationDictionary.general)]
    public interface IOpsBox : IOpsDevice, IBusDevice, IAreaObject
    {
        /// <summary>
        /// IOpsBusBox extends this interface and inherits this Db member without redeclaring it.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.standard)]
        DbOpsBox Db { get; }       
    }
}
