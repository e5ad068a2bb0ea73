using System.Collections.Generic;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Module.VideoObservation;

/// <summary>
/// Consumers index the vertices by position, so the order given below must be kept.
/// </summary>
public interface IObservationTrapeziumBuilder
{
    /// <summary>
    /// Возвращает описание области видения камеры
    /// в виде списка вершин трапеции: ближний левый, дальний левый, дальний правый, ближний правый
    /// </summary>
    IReadOnlyList<Point3d> GetObservationTrapezium(IOpsSecurityCamera camera);
}
