using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.OPS.Interfaces.Gui;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{
    /// <summary>
    /// Picking one device out of a container (a shell, a box) through the registered selector.
    /// </summary>
    public static class OpsDeviceSelectExtensions
    {
        /// <summary>
        /// Asks the user to pick the device of <paramref name="container"/> that sits on one of
        /// <paramref name="links"/>; null when nothing is picked or no selector is registered.
        /// </summary>
        public static T? SelectDevice<T>(this IAcadObject container, List<IOpsSlotSocket> links) where T : class, IAcadObject =>
            GuiGate.GuiSelectOpsSlotSocket?.SelectDevice<T>(container, links);
    }
}
