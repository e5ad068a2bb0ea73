/*
 * Defines the sender half of the radio two-block pair: it reports its sensor type as Sender,
 * accepts only OpsRadioTwoBlockReceiver as its opposite, and passes the IOpsDevice label and
 * IBusDevice Db through to the inherited members.
 */
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.OPS.Localization;
using Prisarix.SCS;

namespace Prisarix.OPS.Impl.Devices.GuardAlarm;

[UgoType(VisNet.OPS_DEV_RTBUS_0,
    Text = ObjectLibOpsLocalizationDictionary.OpsRadioTwoBlockSender,
    Version = OpsRadioTwoBlockSender.Version)]
public sealed class OpsRadioTwoBlockSender : OpsGuardAnnunciator, IOpsRadioTwoBlockSender
{
    public const int Version = 22;

    public OpsRadioTwoBlockSender(IAcadNet net) : base(net)
    {
    }

    public ComplexSensorType SensorType => ComplexSensorType.Sender;

    /// <summary>
    /// Mirrors the receiver's check so pairing works from either side.
    /// </summary>
    public bool IsOppositeSensor(IAcadObject acadObject) => acadObject is OpsRadioTwoBlockReceiver;

    /// <summary>
    /// Reads and writes go to the inherited ObjectLabel, so both views share one value.
    /// </summary>
    string IOpsDevice.ObjectLabel
    {
        get => ObjectLabel;
        set => ObjectLabel = value;
    }

    IDbObject IBusDevice.Db => Db;
}
