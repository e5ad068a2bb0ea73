using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Db.DbTables.BaseItems;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

/// <summary>
/// A sensor of the catalog: a field device that measures.
/// </summary>
[DataType(Name = "AsuSensor", Text = AsuDbLocalizationDictionary.Sensor)]
public sealed class DbAsuSensor : DbOpsDevice
{
    /// <summary>What the sensor measures; its symbol and letter code follow from it.</summary>
    [DataFieldPrimitive(Name = "SensorKind")]
    public AsuSensorKind SensorKind { get; set; }

    /// <summary>
    /// The nominal static characteristic of a temperature sensor (e.g. Pt100, 50M); empty when the
    /// sensor has none.
    /// </summary>
    [DataFieldPrimitive(Name = "TemperatureCharacteristic")]
    public string TemperatureCharacteristic { get; set; } = string.Empty;

    /// <summary>The empty record of the table: a reference to it stands for no record.</summary>
    public static IDbObject? EmptyObjRef { get; private set; }

    /// <inheritdoc />
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }
}
