/*
 * Gathers the master slot sockets of every IControlDevice node in a net into one list, in node
 * order; other node types add nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Extensions
{
    public static class OpsNetExtension
    {
        /// <summary>
        /// Получить список слотов сокетов, расположенных на устройствах сети.
        /// </summary>
        public static IReadOnlyList<IOpsSlotSocket> GetMasterSlotSockets(this IAcadNet net)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            return net.Nodes.OfType<IControlDevice>().SelectMany(x => x.GetMasterSlotSockets()).ToList();
        }
    }
}
