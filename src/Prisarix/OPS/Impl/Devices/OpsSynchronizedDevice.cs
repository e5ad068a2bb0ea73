/*
 * Extends OpsDevice with explicit ISynchronizedDevice members that forward to same-named calls on
 * the instance. It also adds a UGO-persisted flag that records whether the slot sockets were
 * converted.
 */
using Prisarix.OPS.Interfaces;
using Prisarix.Platform.Platform;
using Prisarix.Utils;
using System;
using Prisarix.Acad;
using Prisarix.Reflection;
using Prisarix.Common.Extensions;
using JetBrains.Annotations;
using Prisarix.OPS.Impl.Devices.StructureSync;

namespace Prisarix.OPS.Impl.Devices
{
    public class OpsSynchronizedDevice : OpsDevice, ISynchronizedDevice
    {
        public new const int Version = 20;

        public OpsSynchronizedDevice(IAcadNet net, IContainer container) : base(net, container)
        {
        }

        /// <summary>
        /// This overload resolves the container from the platform, and ResolveNotNull is used so
        /// that a missing registration fails at construction.
        /// </summary>
        public OpsSynchronizedDevice(IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }

        void ISynchronizedDevice.BindToDb(bool isNumberSlotSockets)
        {
            // Explicit interface members cannot be reached through this without a cast, so this
            // call binds to another member or extension method with the same name, not back to
            // itself.
            this.BindToDb(isNumberSlotSockets);
        }

        bool ISynchronizedDevice.IsObjectSynchronizing()
        {
            return this.IsObjectSynchronizing();
        }
#pragma warning disable CS0108, CS0114
        [UgoProperty]
        public bool IsSlotSocketsConverted { get; set; }
#pragma warning restore CS0108, CS0114
    }
}
