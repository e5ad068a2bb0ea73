namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Purpose of a train served by a slot socket.
/// </summary>
public enum OpsTrainPurpose
{
    All,
    FireAlarm,
    INPUT,
    Output,
    POWER,
    Single
}
