/*
 * Derives the acoustic settings for notification coverage from a contour's sound-pressure and
 * fire-zone extensions. It then answers which frequencies to compute and draw, and which emitters
 * fit. TryForAreaObject walks an area object's parent contours and hands each one to
 * TryForContour, which builds a mode only when both extensions exist and a warning zone is
 * present. The mode is immutable, and every derived property is recomputed from the three stored
 * values on each read.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.SoundService.Rules;

namespace Prisarix.OPS.OpsContours;

public sealed class OpsAcousticMode
{
    /// <summary>
    /// Single-frequency set used whenever per-frequency work is not needed; one shared instance
    /// serves every mode because the array is immutable.
    /// </summary>
    private static readonly ImmutableArray<SoundFrequency> ReferenceOnly =
        ImmutableArray.Create(SoundFrequency.Hz1000);

    private OpsAcousticMode(
        FireAlarmNotificationMethod notificationMethod,
        double noiseLevelDba,
        double measurementHeightMm)
    {
        NotificationMethod = notificationMethod;
        NoiseLevelDba = noiseLevelDba;
        MeasurementHeightMm = measurementHeightMm;
    }

    public FireAlarmNotificationMethod NotificationMethod { get; }
    public double NoiseLevelDba { get; }
    public double MeasurementHeightMm { get; }

    public bool IsFrequencyDependent =>
        NotificationMethod == FireAlarmNotificationMethod.VoiceAlarm;

    /// <summary>
    /// Narrower than IsFrequencyDependent: a voice alarm in a space that is not high-noise is still
    /// calculated on all frequencies but drawn only at the reference frequency.
    /// </summary>
    public bool IsPerFrequencyCheckRequired =>
        IsFrequencyDependent && OpsNotificationRules.IsHighNoiseLevel(NoiseLevelDba);

    public double MaxListenerDistanceMm =>
        OpsNotificationRules.GetMaxListenerDistanceMm(NotificationMethod, NoiseLevelDba);

    public ImmutableArray<SoundFrequency> FrequenciesToCalculate =>
        IsFrequencyDependent ? SoundFrequencies.All : ReferenceOnly;

    public ImmutableArray<SoundFrequency> FrequenciesToDraw =>
        IsPerFrequencyCheckRequired ? SoundFrequencies.All : ReferenceOnly;

    public bool Accepts(IOpsSoundEmitter emitter)
    {
        Guard.ThrowIf.Argument.IsNull(emitter);
        return NotificationMethod.Accepts(emitter);
    }

    public static bool TryForContour(
        IExtensionableObject contour,
        [NotNullWhen(true)] out OpsAcousticMode? mode)
    {
        Guard.ThrowIf.Argument.IsNull(contour);

        IOpsSoundPressureLevelExtension soundExtension;
        IOpsFireProtectionZoneExtension fireZoneExtension;

        // Any missing piece makes the contour ineligible; short-circuit evaluation means the out
        // values are read only after both TryGetExtension calls succeeded.
        if (!contour.TryGetExtension(out soundExtension!) ||
            !contour.TryGetExtension(out fireZoneExtension!) ||
            fireZoneExtension.FindWarningZone() == null)
        {
            mode = null;
            return false;
        }

        mode = new OpsAcousticMode(
            fireZoneExtension.FireAlarmNotificationMethod,
            soundExtension.NoiseLevel,
            soundExtension.SoundPressureLevelMeasurementHeightMm);
        return true;
    }

    public static bool TryForAreaObject(
        IAreaObject areaObject,
        [NotNullWhen(true)] out OpsAcousticMode? mode)
    {
        Guard.ThrowIf.Argument.IsNull(areaObject);

        // Returns the mode of the first parent contour, in enumeration order, that yields one;
        // later contours are not inspected.
        foreach (var contour in areaObject.GetAllParentContours<IAreaContour>())
        {
            if (TryForContour(contour, out mode))
            {
                return true;
            }
        }

        mode = null;
        return false;
    }
}
