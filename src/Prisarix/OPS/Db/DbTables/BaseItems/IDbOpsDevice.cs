using Prisarix.Data;

namespace Prisarix.OPS.Db.DbTables.BaseItems;

/// <summary>
/// A catalogue record of an alarm-system device, as the device shells and reports read it.
/// </summary>
public interface IDbOpsDevice : IDbObject
{
    /// <summary>
    /// Name of the record.
    /// </summary>
    string DbName { get; set; }

    /// <summary>
    /// Database id of the record; -1 until the record is stored.
    /// </summary>
    int DbId { get; set; }
}
