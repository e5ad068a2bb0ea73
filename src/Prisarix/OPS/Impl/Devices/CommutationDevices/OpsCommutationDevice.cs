/*
 * An OPS commutation device, a switch by default, whose data lives in a DbOpsCommutationDevice
 * record. Only its output slot sockets count as ports, and it builds its own tooltip. Its marking
 * strings follow slot master-slave links. Control and controller numbers come from the node at the
 * master end of its slot. Train number and label come from the master socket of its first slave
 * socket that has one. When the linked object is missing a marking gives "X", and most markings
 * also give "X" when the value is empty.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.DbTables.DbObjects;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Prisarix.OPS.Interfaces;
using Prisarix.CAE;
using Prisarix.CAE.Model.Markers;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Db.DbTables;

namespace Prisarix.OPS.Impl.Devices.CommutationDevices;

[MainImplementedInterface(typeof(IOpsCommutationDevice), DeviceCreateType.OwnerDocAndOwnerPlaneAndEngProject)]
[DbMapType(typeof(DbOpsCommutationDevice))]
[UgoType(
    5027,
    Version = Version,
    Text = ObjectLibOpsLocalizationDictionary.CommutationDevice,
    IsVisibleInUgoEditor = false)]
public sealed class OpsCommutationDevice
    : OpsDevice, IOpsCommutationDevice
{
    /// <summary>
    /// The UgoType attribute above takes its Version from this constant, which hides the one in the
    /// OpsDevice base class.
    /// </summary>
    public new const int Version = 20;

    /// <summary>
    /// Switch is both the UGO default and the initial value of the property, so keep the two in
    /// step when changing either.
    /// </summary>
    [UgoProperty(DefValue = OpsCommutationDeviceTypeEnum.Switch)]
    [Property(
       Text = ObjectLibOpsLocalizationDictionary.CommutationDeviceType,
       Category = PlatformLocalizationDictionary.Main)]
    public OpsCommutationDeviceTypeEnum CommutationDeviceType
    {
        get;
        set;
    } = OpsCommutationDeviceTypeEnum.Switch;

    public OpsCommutationDevice(IAcadNet net) : base(net)
    {
    }

    /// <summary>
    /// Gives null, not an exception, when DbRef is some other record type.
    /// </summary>
    public new DbOpsCommutationDevice Db => DbRef as DbOpsCommutationDevice;

    protected override IDbObject EmptyDbRef() => DbOpsCommutationDevice.EmptyObjRef;

    public override bool IsCanAddToObj => true;

    public override bool IsDictate => true;

    public override Enum Image => OpsImages.OpsImages.CommutationDevice;

    /// <summary>
    /// Rebuilt on every read from the child slot sockets whose IsInput is false; for example,
    /// sockets that are in, out, out give two ports.
    /// </summary>
    public override List<CAE.IPort> PortList
    {
        get
        {
            var slotSockets = GetChildren<IOpsSlotSocket>();
            var portList = new List<CAE.IPort>();

            foreach (var slotSocket in slotSockets)
            {
                if (!slotSocket.IsInput)
                {
                    portList.Add(slotSocket);
                }
            }

            return portList;
        }
    }

    protected override string GetTooltipString()
    {
        //полностью перегружаем метод

        var sb = new StringBuilder();
        sb.Append($"{Label}\n");
        AppendCanalTooltip(sb);

        sb.AppendFormat(WireCommonLocalizationDictionary.ObjectBase.GetLocalizedString(), Db.DbName);
        sb.AppendLine();
        // The recipient line is written only when the master string is non-empty; the mounting
        // height line and the slot socket blocks always follow.
        var mster = GetMasterStr();
        if (!string.IsNullOrEmpty(mster))
        {
            sb.AppendFormat(ObjectLibOpsLocalizationDictionary.TooltipRecipient.GetLocalizedString() + "\n", mster); }

        sb.AppendFormat(ObjectLibOpsLocalizationDictionary.TooltipMountHeight.GetLocalizedString() + "\n", MountingHeightMm);
        MakeSlotSocketTooltips(sb);

        return sb.ToString();
    }

    public string MarkControlDevice
    {
        get
        {
            IOpsControlDevice device = null;
            // When the slot master node is a controller, the lookup goes one level further to that
            // controller's own slot master; for example, device → controller → control device
            // returns the control device's number. Only a missing device gives "X"; an empty
            // number is returned as it is.
            var obj = GetNodeOfMasterSlot(this);
            if (obj is IOpsControlDevice)
            {
                device = obj as IOpsControlDevice;
            }
            else if (obj is IOpsController)
            {
                device = GetNodeOfMasterSlot(obj) as IOpsControlDevice;
            }
            if (device == null)
            {
                return "X";
            }

            return device.ControlDeviceNumber;
        }
    }

    public string MarkControllerDevice
    {
        get
        {
            // Gives "X" when the slot master node is not a controller or when its number is empty.
            var n = string.Empty;
            var obj = GetNodeOfMasterSlot(this) as IOpsController;
            if (obj == null)
            {
                n = "X";
            }
            if (obj != null)
            {
                n = obj.ControlDeviceNumber;
            }
            if (string.IsNullOrEmpty(n))
            {
                return "X";
            }
            return n;
        }
    }

    public string MarkSlaveTrainNumber
    {
        get
        {
            var slotSockets = GetChildren<IOpsSlotSocket>();
            // The first slave socket whose Master is a slot socket decides the result; slave
            // sockets with any other master are skipped.
            foreach (var slaveSlotSocket in slotSockets)
            {
                if (slaveSlotSocket.IsSlotSlave)
                {
                    var masterSlot = slaveSlotSocket.Master as IOpsSlotSocket;
                    if (masterSlot != null)
                    {
                        if (string.IsNullOrEmpty(masterSlot.TrainName))
                        {
                            return "X";
                        }
                        else
                        {
                            return masterSlot.TrainName;
                        }
                    }       
                }
            }

            return "X";
        }
    }

    public string MarkSlaveTrainLabel
    {
        get
        {
            var slotSockets = GetChildren<IOpsSlotSocket>();
            // Same search as MarkSlaveTrainNumber, but it reads the master socket's own
            // MarkSlaveTrainLabel.
            foreach (var slaveSlotSocket in slotSockets)
            {
                if (slaveSlotSocket.IsSlotSlave)
                {
                    var masterSlot = slaveSlotSocket.Master as IOpsSlotSocket;
                    if (masterSlot != null)
                    {
                        if (string.IsNullOrEmpty(masterSlot.MarkSlaveTrainLabel))
                        {
                            return "X";
                        }
                        else
                        {
                            return masterSlot.MarkSlaveTrainLabel;
                        }
                    }
                }
            }

            return "X";
        }
    }

    public string MarkTrainNumber => TrainNumberForMarkingStr;

    public string AddressTrainNumber => DeviceAddressPrp;

    public override string Category => ObjectLibOpsLocalizationDictionary.OPS.GetLocalizedString();

    string IOpsDevice.ObjectLabel { get => ObjectLabel; set => ObjectLabel = value; }

    /// <summary>
    /// Returns the base Db, not the DbOpsCommutationDevice-typed Db declared above that hides it.
    /// </summary>
    IDbObject IBusDevice.Db => base.Db;
}
