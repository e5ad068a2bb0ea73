// ReSharper disable once CheckNamespace

using Prisarix.Acad;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS;

using Localization;
using Prisarix.Utils;
using Platform.Localization;

public static class OpsSettingFields
{
    public const double DefaultListenHeight = 1500;
    public const string POINTER = "pointer";
    public const string NORMAL = "normal";
    public const string CameraAnglesLayerName = "OPS_SECURITY_CAMERA_OBSERVATION_LINES_LAYER";
    public const string CameraTrapeziumLayerName = "OPS_SECURITY_CAMERA_OBSERVATION_TRAPEZIUM_LAYER";
    public const string CameraZoneLayerName = "OPS_SECURITY_CAMERA_OBSERVATION_ZONE_LAYER";
    public const string FirePointSensorZone = "OPS_FIRE_SENSOR_ZONE";
    public const string FireCeilPointSensorZone = "OPS_CEIL_FIRE_SENSOR_ZONE";
    public const string FireFloorPointSensorZone = "OPS_FLOOR_FIRE_SENSOR_ZONE";
    /// <summary>
    /// These localized strings are read once, when the class is first initialized, so a later
    /// language change does not update them.
    /// </summary>
    public static readonly string MARK_HAND_POINT_SENSOR = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.MarkHandPointSensor);
    public static readonly string MARK_POINT_SENSOR = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.MarkPointSensor);
    public static readonly string MARK_HAND_START_POINT_SENSOR = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.MarkHandStartPointSensor);
    public static readonly string RIP = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.Rip);
    public static readonly string SCA = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.Sca);

    /// <summary>
    /// Backing field for LinearFireSensorCeilDistance; it starts at 600 and can hold any value,
    /// including negatives.
    /// </summary>
    private static double _linearFireSensorCeilDistance = 600;

    /// <summary>
    /// These settable statics are process-wide state shared by every reader of this class.
    /// </summary>
    public static double DistanceOfDetection { get; set; }

    public static double DistanceOfRecognition { get; set; }

    public static double DistanceOfIdentification { get; set; }

    public static bool CalcVoltageLoss { get; set; }


    /// <summary>
    /// Unlike the constants above, these layer names are properties, so they are evaluated on each
    /// access and cannot be used where a constant is required.
    /// </summary>
    public static string AxeLayerName => "OPS_NOTIFIER_AXE_LAYER";

    public static string ConeLayerName => "OPS_NOTIFIER_CONE_LAYER";

    public static string SupportingVectorLayerName => "OPS_NOTIFIER_SUPPORTING_VECTOR_LAYER";

    public static string VirtualNotifierLayerName => "OPS_NOTIFIER_SECOND_EMIT_LAYER";


    /// <summary>
    /// Get short-circuit device.
    /// </summary>
    /// <param name="device">OPS device.</param>
    /// <returns>IOpsShortCircuitProtectionDevice.</returns>
    public static IOpsShortCircuitProtectionDevice GetShortCircuitProtectionDevice(IAcadObject device)
    {
        // Returns the first short-circuit protection device that owns a slot socket acting as
        // master of one of this device's own slot sockets, or null when the device is null or
        // nothing matches.
        if (device == null)
        {
            return null;
        }

        // The children are scanned in the order GetChildren returns them, without sorting, so when
        // several sockets match, the first in that order wins.
        var obj = device.GetChildren<IOpsSlotSocket>();
            
        foreach (var socket in obj)
        {
            if (socket.Master != null && socket.Master is IOpsSlotSocket opsSlotSocket && opsSlotSocket.ParentObject is IOpsShortCircuitProtectionDevice shortCircuitProtectionDevice)
            {
                return shortCircuitProtectionDevice;
            }
        }

        return null;
    }


    public static double ZipStaticFireSensor { get; set; }
    public static double LinearFireSensorCeilDistance
    {
        get
        {
            // Negative values are clamped on read: after setting -100 the field holds -100, but
            // the getter returns 0.
            if (_linearFireSensorCeilDistance < 0)
            {
                return 0;
            }

            return _linearFireSensorCeilDistance;
        }

        // The setter stores the value unchanged; clamping happens only in the getter.
        set => _linearFireSensorCeilDistance = value;
    }

    public static double ZipStaticGuardAnnunciator { get; set; }

    public static double ZipLineAddresses { get; set; }
}
