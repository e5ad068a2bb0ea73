using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.OPS.Db.Interfaces;

/// <summary>
/// Catalogue record of a linear fire detector as the sensor shells and reports read it.
/// </summary>
public interface IDbOpsFireLinearSensor : IDbOpsDevice
{
    OpsFireLinearSensorTypeEnum FireSensorType { get; }

    OpsAddressAnnunciatorTypeEnum AddressType { get; }

    /// <summary>
    /// Largest distance between the sender and the receiver, m.
    /// </summary>
    double DbDistanceSenderReceiver { get; }
}
