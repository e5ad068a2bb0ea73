using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.OPS.Db.DbTables.DbAnnunciators;

/// <summary>
/// Catalogue record of a point fire detector as the sensor shells and reports read it.
/// </summary>
public interface IDbOpsFirePointSensor : IDbOpsDevice
{
    OpsFirePointSensorTypeEnum FirePointSensorType { get; }

    OpsAddressAnnunciatorTypeEnum AddressType { get; }
}
