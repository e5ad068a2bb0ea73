// ReSharper disable once CheckNamespace

namespace Prisarix.OPS;

/// <summary>
/// Names of the drawing layers the security camera draws its observation graphics on. They are the
/// layers the layer service registers, so the values come from <see cref="OpsSettingFields"/>.
/// </summary>
public static class OpsLayerNames
{
    /// <summary>
    /// Lines of sight from the camera's focal point.
    /// </summary>
    public const string OpsSecurityCameraObservationLinesLayer = OpsSettingFields.CameraAnglesLayerName;

    /// <summary>
    /// Outline of the observed trapezium.
    /// </summary>
    public const string OpsSecurityCameraObservationTrapeziumLayer = OpsSettingFields.CameraTrapeziumLayerName;

    /// <summary>
    /// Hatched observation zone.
    /// </summary>
    public const string OpsSecurityCameraObservationZoneLayer = OpsSettingFields.CameraZoneLayerName;
}
