namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Topology of a train (loop, ring, star, radial bus).
/// </summary>
public enum OpsTrainTopologyTypeEnum
{
    Bus,
    RAD,
    Radial,
    Ring,
    Star,
    TrainSimple,
    VAGON
}
