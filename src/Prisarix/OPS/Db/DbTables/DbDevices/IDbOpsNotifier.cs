using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Catalogue record of a notifier as the notifier shells, sound checks and reports read it.
/// </summary>
public interface IDbOpsNotifier : IDbOpsDevice
{
    OpsNotifierTypeEnum NotifierType { get; }

    OpsNotifierSystemTypeEnum NotifierSystemType { get; }

    OpsNotifierMountType MountType { get; }

    /// <summary>
    /// Sound level at 1000 Hz, dB at 1 m.
    /// </summary>
    double SoundLevel { get; }

    /// <summary>
    /// Sound level the notifier makes, dB at 1 m (the 1000 Hz level), as the sound checks compare it
    /// with the required level.
    /// </summary>
    double NoiseLevel { get; }

    double SoundLevel500 { get; }

    double SoundLevel2000 { get; }

    double SoundLevel4000 { get; }

    double MaxSoundLevel { get; }

    double Power { get; }

    double MinPower { get; }

    double ConeAngle { get; }

    double DbWidth { get; }

    double DbHeight { get; }

    bool HasKzIsolationDevice { get; }

    bool IsSoundNotifier { get; }
}
