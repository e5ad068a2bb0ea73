using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Extensions;
using Prisarix.OPS.OpsContours;

namespace Prisarix.OPS.SoundService.Rules;

/// <summary>
/// Акустические пороги для проверки оповещения.
/// </summary>
public static class OpsNotificationRules
{
    /// <summary>
    /// Уровень шума, начиная с которого помещение считается шумным.
    /// </summary>
    public const double HighNoiseLevelDba = 65.0;

    /// <summary>
    /// Расстояние между соседними извещателями для обычной проверки звукового сигнала.
    /// </summary>
    public const double MaxAdjacentNotifierDistanceMm = 6000.0;

    /// <summary>
    /// Расстояние между соседними извещателями в шумном помещении.
    /// </summary>
    public const double MaxAdjacentNotifierDistanceInHighNoiseMm = 16000.0;

    /// <summary>
    /// Максимальное расстояние от точки прослушивания до ближайшего
    /// громкоговорителя.
    /// </summary>
    private const double MaxListenerDistanceInHighNoiseMm = 8000.0;

    /// <summary>
    /// Превышение над уровнем шума, которое обычно ожидается от надёжного оповещения.
    /// </summary>
    public const double DefaultSoundLevelExcessDba = 15.0;

    /// <summary>
    /// Уменьшенный порог для голосового сообщения в тихом помещении.
    /// </summary>
    private const double QuietVoiceSoundLevelExcessDba = 10.0;

    /// <summary>
    /// Минимальный уровень звука на расстоянии 3 м.
    /// </summary>
    public const double MinSoundAt3MetersDba = 75.0;

    /// <summary>
    /// Максимальный уровень звукового давления, заявляемый для громкоговорителя.
    /// </summary>
    public const double MaxSoundLevelDba = 120.0;

    /// <summary>
    /// Проверяет, достаточно ли уровня звука.
    /// </summary>
    public static bool IsSoundLevelSufficient(
        double soundLevelDba,
        double requiredSoundLevelDba)
    {
        // A level of zero or below is never sufficient, even when the requirement is zero or
        // negative, so an unset level cannot pass.
        return soundLevelDba > 0
               && soundLevelDba >= requiredSoundLevelDba;
    }

    /// <summary>
    /// Возвращает величину превышения по умолчанию для сценария оповещения.
    /// </summary>
    public static double GetDefaultSoundLevelExcessDba(
        FireAlarmNotificationMethod? warningZoneMethod,
        double noiseLevelDba)
    {
        // The reduced 10 dBA excess applies only to voice warning below 65 dBA noise; a null
        // method falls back to 15 dBA. Example: voice at 50 dBA noise needs 60 dBA, sound alarm at
        // 50 dBA noise needs 65 dBA.
        return warningZoneMethod == FireAlarmNotificationMethod.VoiceAlarm
            && !IsHighNoiseLevel(noiseLevelDba)
            ? QuietVoiceSoundLevelExcessDba
            : DefaultSoundLevelExcessDba;
    }

    /// <summary>
    /// Проверяет, является ли уровень шума высоким.
    /// </summary>
    public static bool IsHighNoiseLevel(double noiseLevelDba)
    {
        // GreaterOrEqual makes exactly 65 dBA count as high noise, so the boundary value takes the
        // high-noise branches everywhere.
        return noiseLevelDba.GreaterOrEqual(HighNoiseLevelDba);
    }

    /// <summary>
    /// Возвращает допустимый интервал между соседними извещателями.
    /// </summary>
    public static double GetMaxAdjacentNotifierDistanceMm(double noiseLevelDba)
    {
        // In high noise the allowed spacing grows from 6000 mm to 16000 mm; callers must pass the
        // room noise level, not the emitted level.
        return IsHighNoiseLevel(noiseLevelDba)
            ? MaxAdjacentNotifierDistanceInHighNoiseMm
            : MaxAdjacentNotifierDistanceMm;
    }

    /// <summary>
    /// Возвращает максимально допустимое расстояние от точки прослушивания
    /// до громкоговорителя.
    /// </summary>
    public static double GetMaxListenerDistanceMm(
        FireAlarmNotificationMethod method,
        double noiseLevelDba)
    {
        // Only voice warning in high noise is limited to 8000 mm; every other case returns
        // positive infinity, meaning no distance limit, so comparisons must treat infinity as
        // always within range.
        return method == FireAlarmNotificationMethod.VoiceAlarm
            && IsHighNoiseLevel(noiseLevelDba)
            ? MaxListenerDistanceInHighNoiseMm
            : double.PositiveInfinity;
    }

    /// <summary>
    /// Возвращает максимально допустимое расстояние от точки прослушивания
    /// до громкоговорителя.
    /// </summary>
    public static double GetMaxListenerDistanceMm(
        IOpsSoundPressureLevelExtension? acoustics)
    {
        // Missing acoustic data means no limit rather than a failure.
        return acoustics is null
            ? double.PositiveInfinity
            : GetMaxListenerDistanceMm(
                acoustics.FireAlarmNotificationMethod,
                acoustics.NoiseLevel);
    }

    /// <summary>
    /// Возвращает максимально допустимое расстояние от точки прослушивания
    /// до громкоговорителя на основании параметров контура.
    /// </summary>
    public static double GetMaxListenerDistanceMm(IAreaContour? contour)
    {
        // A null contour or one without the acoustic extension also yields no limit.
        return contour is not null
               && contour.TryGetExtension(out IOpsSoundPressureLevelExtension? acoustics)
            ? GetMaxListenerDistanceMm(acoustics)
            : double.PositiveInfinity;
    }
}
