/*
 * Lists the devices attached to a slot's bus in connection order by walking the bus item tree
 * depth-first, putting each device before the devices below it.
 */
using System.Collections.Generic;
using Guard;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.Module
{

    public static class OpsSlotSocketOrderedDeviceExtension
    {

        /// <summary>
        ///     Возвращает коллекцию обьектов в порядке подключения на данном слоте.
        /// </summary>
        /// <param name="slot"> слот </param>
        /// <returns> коллекция </returns>
        public static IEnumerable<IOpsDevice> GetOrderedDeviceList(this IOpsSlotSocket slot)
        {
            Guard.ThrowIf.Argument.IsNull(slot, nameof(slot));

            var retList = new List<IOpsDevice>();

            // A slot without a bus yields an empty list, not null.
            if (slot.BusNet == null)
                return retList;

            var root = slot.BusNet.RootItem;
            retList.AddRange(CreateOrderedList(root));

            return retList;
        }

        /// <summary>
        /// Recurses through composite items only. Each child adds its device when it is a point
        /// item whose main object is an IOpsDevice, then adds its subtree; root with children A
        /// (holding B) and C gives A, B, C. The root's own object is never added.
        /// </summary>
        private static List<IOpsDevice> CreateOrderedList(IItem item)
        {
            if (item is not IItemComposite comp)
                return new List<IOpsDevice>();

            var result = new List<IOpsDevice>();

            foreach (var child in comp.Children)
            {
                if (child is IPointItem pItem && pItem.MainObject is IOpsDevice opsDev)
                    result.Add(opsDev);

                result.AddRange(CreateOrderedList(child));
            }

            return result;
        }

    }
}
