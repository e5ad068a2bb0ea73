/*
 * Specification table row for switching devices; it reuses the generic device row logic and
 * supplies the switching device's empty object reference as its empty row.
 */
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Localization;
namespace Prisarix.ASU.AddIn.Reports.Specification;

[SpecTable(Text = AsuDbLocalizationDictionary.КоммутирующееУстройство, Category = PlatformLocalizationDictionary.ДанныеПроекта)]
public sealed class AsuSwitchingDeviceSpecRow : AsuDeviceSpecRow<DbAsuSwitchingDevice>
{
    protected override IDbObject EmptyRow => DbAsuSwitchingDevice.EmptyObjRef;
}
