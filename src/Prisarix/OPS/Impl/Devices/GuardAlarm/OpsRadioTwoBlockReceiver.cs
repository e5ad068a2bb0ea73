/*
 * Receiver half of the radio two-block device, built like the optoelectronic receiver. It reports
 * ComplexSensorType.Receiver, accepts only OpsRadioTwoBlockSender as its opposite, and forwards
 * ObjectLabel and Db through explicit interface members. It is registered with the same
 * ReceiverPressureSensor create type.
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

[UgoType(VisNet.OPS_DEV_RTBUS_1,
    Text = ObjectLibOpsLocalizationDictionary.OpsRadioTwoBlockReceiver,
    Version = OpsRadioTwoBlockReceiver.Version)]
[MainImplementedInterface(typeof(IOpsRadioTwoBlockReceiver), DeviceCreateType.ReceiverPressureSensor)]
public sealed class OpsRadioTwoBlockReceiver : OpsGuardAnnunciator, IOpsRadioTwoBlockReceiver
{
    public const int Version = 22;

    public OpsRadioTwoBlockReceiver(IAcadNet net) : base(net)
    {
    }

    public ComplexSensorType SensorType => ComplexSensorType.Receiver;

    /// <summary>
    /// An optoelectronic sender does not match.
    /// </summary>
    public bool IsOppositeSensor(IAcadObject acadObject) => acadObject is OpsRadioTwoBlockSender;

    string IOpsDevice.ObjectLabel
    {
        get => ObjectLabel;
        set => ObjectLabel = value;
    }

    IDbObject IBusDevice.Db => Db;
}
