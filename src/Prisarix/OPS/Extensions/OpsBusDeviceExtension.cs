/*
 * Finds slot sockets under a drawing object. GetSocketByType searches the whole subtree for
 * sockets of one link type, while GetMasterSlotSockets looks only one level down for sockets
 * flagged as slot masters. Both scan the object's panels when it has any, and the object itself
 * otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;

namespace Prisarix.OPS.Extensions
{
    public static class OpsBusDeviceExtension
    {
        #region Methods

        public static List<IOpsSlotSocket> GetSocketByType(this IAcadObject source, OpsLinkTypeEnum socketType)
        {
            var result = new List<IOpsSlotSocket>();

            // When panels exist, this scan covers the panels' direct sockets instead of the
            // source's own.
            var sources = new List<IAcadObject>();
            var panels = source.GetChildren<IScsPanel>();
            if (panels.Count > 0)
            {
                sources.AddRange(panels);
            }
            else
            {
                sources.Add(source);
            }

            foreach (var src in sources)
            {
                foreach (var slot in src.GetChildren<IOpsSlotSocket>())
                {
                    if (slot.LinkType == socketType)
                    {
                        result.Add(slot);
                    }
                }
            }

            // Recurses into every child, panels included, so a panel's sockets are added once
            // through the panel loop and again through its own recursive call; repeats are
            // dropped before returning.
            foreach (var child in source.GetChildren<IAcadObject>())
            {
                result.AddRange(GetSocketByType(child, socketType));
            }

            return result.Distinct().ToList();
        }

        public static List<IOpsSlotSocket> GetMasterSlotSockets(this IAcadObject source)
        {
            var result = new List<IOpsSlotSocket>();

            // A null source gives an empty list rather than an exception.
            if (source is null)
            {
                return result;
            }

            // Panels that are themselves OPS devices are left out; if only such panels exist, the
            // source's own sockets are read instead.
            var panels = source.GetChildren<IScsPanel>().Where(p => p is not IOpsDevice).ToList();
            if (panels.Count > 0)
            {
                foreach (var panel in panels)
                {
                    result.AddRange(GetValue(panel));
                }
            }
            else
            {
                result.AddRange(GetValue(source));
            }

            return result;
        }

        /// <summary>
        /// Looks only at direct children, so sockets nested deeper are not returned.
        /// </summary>
        private static IEnumerable<IOpsSlotSocket> GetValue(IAcadObject source)
        {
            return source.GetChildren<IOpsSlotSocket>()
                                 .Where(slot => slot.IsSlotMaster)
                                 .ToList();
        }
        #endregion
    }
}
