namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Kind of control and operation device.
/// </summary>
public enum OpsControlAndOperationDeviceTypeEnum
{
    ActuatingDevice,
    CONTROL,
    ControllerD,
    LevelDevice,
    PoeSwitch
}
