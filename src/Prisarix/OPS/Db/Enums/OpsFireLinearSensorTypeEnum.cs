namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Kind of linear fire detector.
/// </summary>
public enum OpsFireLinearSensorTypeEnum
{
    SmokeLine
}
