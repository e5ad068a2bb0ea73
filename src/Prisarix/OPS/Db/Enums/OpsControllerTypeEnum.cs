namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Kind of controller or control panel.
/// </summary>
public enum OpsControllerTypeEnum
{
    AccessController,
    AlarmSupportController,
    Annunciators,
    Bsp,
    One,
    SCA,
    Server,
    Switch,
    TransmitionDevice
}
