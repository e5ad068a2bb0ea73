/*
 * Specification row for an ASU sensor: the shared device row typed to DbAsuSensor, whose empty
 * reference is DbAsuSensor.EmptyObjRef.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ASU.AddIn.Reports.Specification;

/// <summary>
/// Строка спецификации извещателя.
/// </summary>
[SpecTable(Text = AsuDbLocalizationDictionary.Sensor, Category = PlatformLocalizationDictionary.Block)]
public sealed class AsuSensorSpecRow : AsuDeviceSpecRow<DbAsuSensor>
{
    protected override Data.IDbObject EmptyRow => DbAsuSensor.EmptyObjRef;
}
