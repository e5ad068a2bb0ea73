/*
 * Base device data for devices kept in step with a structure. It implements ISynchronizedDevice
 * explicitly by forwarding BindToDb and IsObjectSynchronizing to the inherited members of the same
 * name. It adds a persisted flag recording whether slot sockets have been converted.
 */
using Prisarix.Acad;
using JetBrains.Annotations;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Impl.Devices.StructureSync;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl.Devices.DevicesData
{
    public class OpsSynchronizedDeviceData : OpsDeviceData, ISynchronizedDevice
    {
        /// <summary>Версия.</summary>
        public const int Version = 5;

        public OpsSynchronizedDeviceData(IAcadNet net, IContainer container)
            : base(net, container)
        { }

        public OpsSynchronizedDeviceData(IAcadNet net)
          : this(net, CwPlatform.ResolveNotNull<IContainer>())
        { }

        /// <summary>
        /// Stored as a symbol property, so the flag persists with the drawn object.
        /// </summary>
        [UgoProperty]
        public bool IsSlotSocketsConverted { get; set; }


        /// <summary>
        /// The explicit implementation forwards to the inherited method, keeping it reachable
        /// through the interface.
        /// </summary>
        void ISynchronizedDevice.BindToDb(bool isNumberSlotSockets)
        {
            this.BindToDb(isNumberSlotSockets);
        }

        bool ISynchronizedDevice.IsObjectSynchronizing()
        {
            return this.IsObjectSynchronizing();
        }
    }
}
