using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;
using Prisarix.OPS.Db.Interfaces;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Catalogue record of a control device (control panel, expander): the currents it gives to the
/// detectors of its trains and the reserve factors of its supply.
/// </summary>
[DataType(Name = "DbOpsControlDevice", Text = ObjectLibOpsLocalizationDictionary.ControlDevice)]
[ItemSerializable]
public class DbOpsControlDevice : DbOpsDevice, IShellable
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Current the device itself draws from its supply on duty, mA.
    /// </summary>
    [DataFieldPrimitive(Name = "SupplyDutyCurrentOfAnnunciator", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public double SupplyDutyCurrentOfAnnunciator { get; set; }

    /// <summary>
    /// Largest current the device gives to its detectors on duty, mA.
    /// </summary>
    [DataFieldPrimitive(Name = "MaxDutyCurrentOfAnnunciator", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(201)]
    public double MaxDutyCurrentOfAnnunciator { get; set; }

    /// <summary>
    /// Largest current the device gives to its detectors in alarm, mA.
    /// </summary>
    [DataFieldPrimitive(Name = "MaxFireCurrentOfAnnunciator", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(202)]
    public double MaxFireCurrentOfAnnunciator { get; set; }

    /// <summary>
    /// Factor of the current drawn at 12 V supply.
    /// </summary>
    [DataFieldPrimitive(Name = "K12", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(203)]
    public double K12 { get; set; } = 1;

    /// <summary>
    /// Factor of the current drawn at 24 V supply.
    /// </summary>
    [DataFieldPrimitive(Name = "K24", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(204)]
    public double K24 { get; set; } = 1;
}
