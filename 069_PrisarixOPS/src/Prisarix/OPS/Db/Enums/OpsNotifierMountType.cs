namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// How a notifier is mounted.
/// </summary>
public enum OpsNotifierMountType
{
    ByDirectionOfProtection,
    Ceiling,
    CeilingMount,
    Ceilling,
    FreeMounting,
    OnWall,
    Wall,
    WallRail
}
