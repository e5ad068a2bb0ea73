using Prisarix.Acad;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Interfaces.Services;

public interface IOpsBusBuilder
{
    /// <summary>
    /// Построить шину
    /// </summary>
    /// <param name="slotSocket">Точка начала построения шины</param>
    /// <param name="findWays">Для данной шины необходимо произвести вычисление урезанных траекторий</param>
    IOpsBusNet Build(IOpsSlotSocket slotSocket, bool findWays);

    /// <summary>
    /// Clear and wire calculation work on an existing net, such as one returned by Build.
    /// </summary>
    void Clear(IAcadNet net);

    void DoWireCalc(IAcadNet net);
}
