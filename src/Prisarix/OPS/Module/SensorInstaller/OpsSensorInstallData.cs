/*
 * Carries a rectangular zone's length, width and height and the chosen installation options to the
 * entity installer through IEntityToRectZoneInstallData. All values are set once in the
 * constructor. Spacing values are fetched on each call by passing the stored sensor type and
 * height to the injected distances service.
 */
using System;
using Prisarix.CAE.RoomsAndFloors.EntityInstaller;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.GostTable;

namespace Prisarix.OPS.Module.SensorInstaller;

public sealed class OpsSensorInstallData : IEntityToRectZoneInstallData
{
    public double ZoneLength { get; }
    public double ZoneWidth { get; }
    public double ZoneHeight { get; }
    public OpsFpInstallAlgorithms InstallAlgorithm { get; }
    public TwinInstallMethod TwinEntitiesInstallMethod { get; }
    public OpsFirePointSensorTypeEnum FirePointSensorType { get; }
    public double OffsetDistance { get; }

    private readonly IOpsFirePointSensorDistances _firePointSensorDistances;

    public OpsSensorInstallData(IOpsFirePointSensorDistances firePointSensorDistances, double zoneLength, double zoneWidth, double zoneHeight, OpsFpInstallAlgorithms installAlgorithm, TwinInstallMethod twinInstallMethod, OpsFirePointSensorTypeEnum firePointSensorType)
    {
        Guard.ThrowIf.Argument.IsNull(firePointSensorDistances, nameof(firePointSensorDistances));

        ZoneLength = zoneLength;
        ZoneWidth = zoneWidth;
        ZoneHeight = zoneHeight;
        InstallAlgorithm = installAlgorithm;
        TwinEntitiesInstallMethod = twinInstallMethod;
        FirePointSensorType = firePointSensorType;
        // Fixed at 0.5, whatever the constructor receives.
        OffsetDistance = 0.5;

        _firePointSensorDistances = firePointSensorDistances;
    }

    public bool AllowWiderRowDistanceThenEntityDistance => true;

    public double? MaxEntityAllowedDistance => null;

    public PointValue GetPointEntityDistances()
    {
        // With OpsFirePointSensorDistances as the service, sensor types other than Fire, Smoke and
        // MultiCriteria throw here.
        return _firePointSensorDistances.GetPointSensorDistances(FirePointSensorType, ZoneHeight);
    }

    /// <summary>
    /// Returns 1 for AlgorithmA and AlgorithmB, 2 for AlgorithmC and 0 for AlgorithmNo, and any
    /// other value throws ArgumentOutOfRangeException. A result of 2 makes the linear coordinate
    /// generator halve its coverage length.
    /// </summary>
    public int GetPointEntitiesToCoverZone()
    {
        switch (InstallAlgorithm)
        {
            case OpsFpInstallAlgorithms.AlgorithmA:
            case OpsFpInstallAlgorithms.AlgorithmB:
                return 1;
            case OpsFpInstallAlgorithms.AlgorithmC:
                return 2;
            case OpsFpInstallAlgorithms.AlgorithmNo:
                return 0;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
