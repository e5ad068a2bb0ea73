namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Kind of executive device driven by the alarm system.
/// </summary>
public enum OpsExecutiveDeviceTypeEnum
{
    Barrier,
    DoorCloser,
    Drive,
    ElectricalLock,
    LiftSinkingDevice,
    Sentry,
    Turnstile,
    Valve,
    ValveBack,
    ValveFireStop,
    WaterOrGasSupplyDevice,
    Насос
}
