using System.Collections.Generic;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Module.VideoObservation;

/// <summary>
/// Consumers take the vertices as a closed outline, in the order given below.
/// </summary>
public interface IObservationTrapeziumBuilder
{
    /// <summary>
    /// Возвращает описание области видения камеры
    /// в виде списка вершин трапеции: ближний правый, ближний левый, дальний левый, дальний правый
    /// (только два ближних, если дальняя граница не дальше ближней)
    /// </summary>
    IReadOnlyList<Point3d> GetObservationTrapezium(IOpsSecurityCamera camera);
}
