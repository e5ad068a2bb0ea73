using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.OPS.Db.DbTables.DbOpsLinks;

/// <summary>
/// Catalogue record of a device type that a bus slot socket can serve (for example smoke detectors or
/// expanders of the fire subsystem).
/// </summary>
[DataType(Name = "DbOpsDeviceType", Text = ObjectLibOpsLocalizationDictionary.DeviceType_Name)]
[ItemSerializable]
public class DbOpsDeviceType : DbObject
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    private string _dbName = string.Empty;

    /// <summary>
    /// Name of the record.
    /// </summary>
    [DataFieldPrimitive(Name = "Name", Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.General, Main = true)]
    [PropertyOrder(100)]
    public override string DbName { get => _dbName; set => _dbName = value ?? string.Empty; }

    /// <summary>
    /// Subsystem the device type belongs to.
    /// </summary>
    [DataFieldPrimitive(Name = "SystemType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(201)]
    public OpsSystemType SystemType { get; set; }

    /// <summary>
    /// Every device type of the active catalogue, read from the database each time; an empty list when no
    /// catalogue is open.
    /// </summary>
    public static List<DbOpsDeviceType> GetAllTypes()
    {
        var proxy = CwPlatform.Resolve<IDatabaseProxyComponent>();
        var typedSource = proxy?.GetDb(typeof(DbOpsDeviceType))?.GetDataTypedSource(typeof(DbOpsDeviceType));
        if (typedSource == null)
        {
            return new List<DbOpsDeviceType>();
        }

        return typedSource.DataObjects
            .Select(dataObject => dataObject.LoadObject<DbOpsDeviceType>(false))
            .Where(deviceType => deviceType != null)
            .ToList();
    }
}
