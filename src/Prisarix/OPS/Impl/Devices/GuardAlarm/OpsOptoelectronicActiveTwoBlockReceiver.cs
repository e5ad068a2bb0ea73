/*
 * Receiver half of an active two-block optoelectronic guard device, registered as a drawable type
 * and as the main implementation of its interface. It reports itself as ComplexSensorType.Receiver
 * and recognises only the matching sender as its opposite. The explicit interface members forward
 * ObjectLabel and Db to the members it inherits from OpsGuardAnnunciator.
 */
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.OPS.Localization;
using Prisarix.SCS;

namespace Prisarix.OPS.Impl.Devices.GuardAlarm;

[UgoType(VisNet.OPS_DEV_OC_ACT_2,
    Text = ObjectLibOpsLocalizationDictionary.OpsOptoelectronicActiveTwoBlockReceiver,
    Version = OpsOptoelectronicActiveTwoBlockReceiver.Version)]
[MainImplementedInterface(typeof(IOpsOptoelectronicActiveTwoBlockReceiver), DeviceCreateType.ReceiverPressureSensor)]
public sealed class OpsOptoelectronicActiveTwoBlockReceiver : OpsGuardAnnunciator, IOpsOptoelectronicActiveTwoBlockReceiver
{
    public const int Version = 22;

    public OpsOptoelectronicActiveTwoBlockReceiver(IAcadNet net) : base(net)
    {
    }

    public ComplexSensorType SensorType => ComplexSensorType.Receiver;

    /// <summary>
    /// Only the exact sender class matches, so another receiver or a radio sender returns false.
    /// </summary>
    public bool IsOppositeSensor(IAcadObject acadObject) => acadObject is OpsOptoelectronicActiveTwoBlockSender;

    string IOpsDevice.ObjectLabel
    {
        get => ObjectLabel;
        set => ObjectLabel = value;
    }

    IDbObject IBusDevice.Db => Db;
}
