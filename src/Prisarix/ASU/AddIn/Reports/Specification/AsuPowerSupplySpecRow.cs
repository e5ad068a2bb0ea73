/*
 * Specification row for a power supply: the shared device row typed to DbOpsReservePowerSupply,
 * using that type's EmptyObjRef as its empty reference.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ASU.AddIn.Reports.Specification;

/// <summary>
/// Строка спецификации источника питания.
/// </summary>
[SpecTable(Text = ObjectLibOpsLocalizationDictionary.PowerSupply, Category = PlatformLocalizationDictionary.Block)]
public sealed class AsuPowerSupplySpecRow : AsuDeviceSpecRow<DbOpsReservePowerSupply>
{
    protected override Data.IDbObject EmptyRow => DbOpsReservePowerSupply.EmptyObjRef;
}
