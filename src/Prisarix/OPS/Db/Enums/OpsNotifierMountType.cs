namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// How a notifier is mounted.
/// </summary>
public enum OpsNotifierMountType
{
    ByDirectionOfProtection,
    Ceiling,
    FreeMounting = 4,
    OnWall,
    Wall,
    WallRail,

    // The ceiling mount under the callers' other names: the notifier takes Ceilling as its sound emitter kind without
    // catalogue data, the cone test of the sound map reads Ceiling, the height check CeilingMount.
    CeilingMount = Ceiling,
    Ceilling = Ceiling
}
