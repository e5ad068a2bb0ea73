/*
 * Describes one sound-map field for the dot-field drawing code: polygon mode, the area contour,
 * the range-limited colour mapper, shared settings and the amplitude points. Only points with a
 * positive amplitude are drawn. Tooltips show the amplitude rounded to two decimals in a localized
 * format.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.DotFields;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Module.SoundMap.Colors;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.OPS.Module.SoundMap;

public sealed class SoundMapFrequencyField : IDotFieldInstallData
{
    public DotFieldMode Mode => DotFieldMode.Poly;

    public IAreaContour Contour { get; }

    public IDotFieldColorForAmplitudeProvider ColorForAmplitudeProvider => _colorMapper;

    public DotFieldSettings Settings { get; }

    public IReadOnlyList<AmplitudePoint> AmplitudePoints => _points;

    /// <summary>
    /// Null points and amplitudes of zero or below, such as 0 or -3, are excluded, which matches
    /// the levels TryGetAudibleRange skips.
    /// </summary>
    public Predicate<AmplitudePoint> IsPointValidToDraw => point => point is { Amplitude: > 0 };

    private readonly LimitedSoundColorMapper _colorMapper;
    private readonly ImmutableArray<AmplitudePoint> _points;

    public SoundMapFrequencyField(IAreaContour contour, LimitedSoundColorMapper colorMapper, DotFieldSettings settings, ImmutableArray<AmplitudePoint> points)
    {
        Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));
        Guard.ThrowIf.Argument.IsNull(colorMapper, nameof(colorMapper));
        Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));

        Contour = contour;
        _colorMapper = colorMapper;
        Settings = settings;

        _points = points;
    }

    public string GetTooltipForAmplitude(AmplitudePoint amplitudePoint)
    {
        Guard.ThrowIf.Argument.IsNull(amplitudePoint, nameof(amplitudePoint));
        // Math.Round with two digits turns 71.456 into 71.46. The resulting string fills the first
        // placeholder of the localized format.
        return String.Format(WireCommonLocalizationDictionary.LevelDb.GetLocalizedString(), DoubleParser.ToString(Math.Round(amplitudePoint.Amplitude, 2), null));
    }
}
