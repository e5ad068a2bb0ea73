/*
 * Describes a device that belongs to several object contracts at once and adds database binding
 * and synchronization state on top of them. The companion extensions read the device's database
 * reference as a contact-train provider and list the slot sockets among its direct children.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Links;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.Interfaces
{
    /// <summary>
    /// Seven base interfaces are combined here, and only three members are added beyond them.
    /// </summary>
    public interface ISynchronizedDevice : IAcadDbIdObject,
                                           INode,
                                           INetObject,
                                           IItemContainerOwner,
                                           IMarkableObject,
                                           I3DObjectView,
                                           ISaveObject
    {

        void BindToDb(bool isNumberSlotSockets);

        bool IsObjectSynchronizing();

        bool IsSlotSocketsConverted { get; set; }
    }

    /// <summary>
    /// These helpers rely only on inherited members, namely RefToDb and GetChildren, and not on the
    /// three members the interface declares.
    /// </summary>
    public static class SynchronizedDeviceExtensions
    {
        /// <summary>
        /// Returns null when RefToDb is not a DbContactTrainProvider.
        /// </summary>
        public static DbContactTrainProvider GetDbContactTrainProvider(this ISynchronizedDevice device)
        {
            return device.RefToDb as DbContactTrainProvider;
        }

        /// <summary>
        /// Only direct children are returned; nested sockets are not searched.
        /// </summary>
        public static List<IOpsSlotSocket> GetSlotSockets(this ISynchronizedDevice device)
        {
            return device.GetChildren<IOpsSlotSocket>();
        }
    }
}
