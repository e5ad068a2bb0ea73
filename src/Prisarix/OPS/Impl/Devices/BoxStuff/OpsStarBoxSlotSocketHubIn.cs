/*
 * Models the input side of a hub, placed under a slot socket and flagged as a slave in its
 * constructor. Each IPortSlave member forwards to the parent slot socket. When that parent is
 * missing, the names fall back to "X" and the owner falls back to the direct parent object.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsImages;
using System;
using Prisarix.CAE;
using Prisarix.Data;


namespace Prisarix.OPS.Impl.Devices.BoxStuff
{
    [MainImplementedInterface(typeof (IOpsStarBoxSlotSocketHubIn), DeviceCreateType.Create)]
    [UgoType(5065, Version = Version, Text = ObjectLibOpsLocalizationDictionary.ON_START_LINE_HUB_IN_TEXT)]
    public sealed class OpsStarBoxSlotSocketHubIn : AcadData, IOpsStarBoxSlotSocketHubIn
    {
        public const int Version = 3;

        public OpsStarBoxSlotSocketHubIn(IAcadNet net): base(net)
        {
            IsSlave = true;
        }


        /// <summary>
        /// Null when the parent is not an IOpsSlotSocket.
        /// </summary>
        public IOpsSlotSocket SlotSocket => GetParent<IOpsSlotSocket>() as IOpsSlotSocket;


        #region Implementation of IPortSlave

        public string SlaveName => (GetParent<IOpsSlotSocket>() as IPortSlave)?.SlaveName ?? "X";
        public string SlaveDbName => (GetParent<IOpsSlotSocket>() as IPortSlave)?.SlaveDbName ?? "X";
        /// <summary>
        /// Unlike the two names, this falls back to ParentObject instead of "X".
        /// </summary>
        public object SlaveOwner => (GetParent<IOpsSlotSocket>() as IPortSlave)?.SlaveOwner ?? ParentObject;
        #endregion

    }
}
