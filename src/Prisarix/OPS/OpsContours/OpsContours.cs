/*
 * Declares the contour extensions used by OPS and the notification method enum they share. An
 * acoustic base exposes the required notifier sound level. The room and sound pressure level
 * extensions build on that base. The fire protection zone extension holds a list of zones and a
 * settable notification method.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.DotFields;
using Prisarix.CAE.RoomsAndFloors.EntityInstaller;
using Prisarix.Common.Nets;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Module;
using Prisarix.OPS.Module.FireProtectionZone;

namespace Prisarix.OPS.OpsContours;

public interface IOpsAcousticContourExtension
{
    double RequiredNotifierSoundLevel { get; }
}

/// <summary>
/// The attribute pairs each member with a display string, given as member then text.
/// </summary>
[Reflection.Enum(FireAlarmNotificationMethod.SoundAlarm, "Звуковой",
    FireAlarmNotificationMethod.VoiceAlarm, "Речевой",
    FireAlarmNotificationMethod.NotificationMethodNotSet, "Не задан")]
public enum FireAlarmNotificationMethod
{
    SoundAlarm = 0,
    /// <summary>
    /// Values are set explicitly to 0, 100 and -1, so the declared order does not decide the
    /// numbers.
    /// </summary>
    VoiceAlarm = 100,

    /// <summary>
    /// No zone type gives the room a method.
    /// </summary>
    NotificationMethodNotSet = -1
}

public interface IOpsFireProtectionZoneExtension : IExtensionableObject, IAcadNetObject
{
    /// <summary>
    /// ItemNotNull marks every entry of the list as non-null.
    /// </summary>
    [ItemNotNull]
    List<FireProtectionZone> FireZones { get; }

    /// <summary>
    /// Settable here but get-only on the sound pressure level extension.
    /// </summary>
    FireAlarmNotificationMethod FireAlarmNotificationMethod { get; set; }
    void UpdateDefaultSoundLevelExcess();
}

/// <summary>
/// Adds fire notification and raised floor and ceiling flags, the matching heights, the zone
/// structure and the twin sensor install method.
/// </summary>
public interface IOpsRoomExtension : IOpsAcousticContourExtension
{
    bool HasFireNotification { get; }
    bool HasRaisedCeil { get; }
    bool HasRaisedFloor { get; }

    double RaisedFloorHeightMm { get; }
    double RaisedCeilHeightMm { get; }
    OpsRoomFireZoneStructure FireZoneStructure { get; }
    TwinInstallMethod TwinSensorInstallMethod { get; }

    /// <summary>
    /// Returns the fire zone wrapper for one rectangular zone at one install place.
    /// </summary>
    OpsRoomFireZonePrpWrapper GetFireZone(RoomRectZone rectZone, OpsFpsInstPlace installPlace);
}

public interface IOpsSoundPressureLevelExtension:IOpsAcousticContourExtension, IExtensionableObject, IAcadNetObject
{
    public double NoiseLevel { get; set; }

    public double ConstantSoundLevelOverheadStatic { get; set; }
    public double MinimumSoundPressureLevel { get; set; }
    public double MaximumSoundPressureLevel { get; set; }
    public double SoundPressureLevelMeasurementHeightMm { get; set; }
    FireAlarmNotificationMethod FireAlarmNotificationMethod { get; }

    /// <summary>
    /// A frequency for which no range has been set gives the default (zero) range.
    /// </summary>
    SoundPressureLevelRange GetCalculatedRange(SoundFrequency frequency);
    /// <summary>
    /// Counterpart of GetCalculatedRange, keyed by the same SoundFrequency.
    /// </summary>
    void SetCalculatedRange(SoundFrequency frequency, SoundPressureLevelRange range);
}
