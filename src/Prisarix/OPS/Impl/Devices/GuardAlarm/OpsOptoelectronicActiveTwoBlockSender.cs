/*
 * Sender half of the active two-block optoelectronic guard device. It mirrors the receiver: it
 * reports ComplexSensorType.Sender, accepts only the optoelectronic receiver as its opposite, and
 * forwards ObjectLabel and Db through explicit interface members. Unlike the receiver, it has no
 * MainImplementedInterface attribute.
 */
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.OPS.Localization;
using Prisarix.SCS;

namespace Prisarix.OPS.Impl.Devices.GuardAlarm;

[UgoType(VisNet.OPS_DEV_OC_ACT_1,
    Text = ObjectLibOpsLocalizationDictionary.OpsOptoelectronicActiveTwoBlockSender,
    Version = OpsOptoelectronicActiveTwoBlockSender.Version)]
public sealed class OpsOptoelectronicActiveTwoBlockSender : OpsGuardAnnunciator, IOpsOptoelectronicActiveTwoBlockSender
{
    public const int Version = 22;

    public OpsOptoelectronicActiveTwoBlockSender(IAcadNet net) : base(net)
    {
    }

    public ComplexSensorType SensorType => ComplexSensorType.Sender;

    /// <summary>
    /// A radio receiver, or another sender, does not count as opposite.
    /// </summary>
    public bool IsOppositeSensor(IAcadObject acadObject) => acadObject is OpsOptoelectronicActiveTwoBlockReceiver;

    string IOpsDevice.ObjectLabel
    {
        get => ObjectLabel;
        set => ObjectLabel = value;
    }

    IDbObject IBusDevice.Db => Db;
}
