namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Topology of a train (loop, ring, star, radial bus).
/// </summary>
public enum OpsTrainTopologyTypeEnum
{
    Bus,
    Radial,
    Ring,
    Star,
    TrainSimple,
    VAGON,

    // The radial line under the name the fire schema report gives it (its return cable of a non-addressed radial line);
    // the floor check skips Radial lines.
    RAD = Radial
}
