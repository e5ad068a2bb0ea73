/*
 * Holds one sound map's contour, acoustic mode and notifier sources, together with a result-data
 * object whose points are filled elsewhere. CreateFrequencyField pairs each result point with a
 * level by index to build a drawable field. The same settings instance is shared by the result
 * data and every field.
 */
using System;
using System.Collections.Immutable;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Electrica;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.OpsModule;
using Prisarix.OPS.Module.SoundMap.Colors;
using Prisarix.Utils;

namespace Prisarix.OPS.Module.SoundMap;

public sealed class SoundMapData
{
    public IAcadContour Contour { get; }
    public OpsAcousticMode Mode { get; }
   
    public ImmutableArray<OpsNotifierInConeChecker> Sources { get; }

    public SoundMapResultData ResultData { get; }

    private readonly LimitedSoundColorMapper _colorMapper;

   
    /// <summary>
    /// Created once per map and handed to both ResultData and every created field, so they all use
    /// the same settings object.
    /// </summary>
    private readonly SoundMapSettings _soundSettings;
    
    public SoundMapData(IAcadContour contour, LimitedSoundColorMapper colorMapper, OpsAcousticMode mode, ImmutableArray<OpsNotifierInConeChecker> sources)
    {
        Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));
        Guard.ThrowIf.Argument.IsNull(colorMapper, nameof(colorMapper));
        Guard.ThrowIf.Argument.IsNull(mode, nameof(mode));

        Contour = contour;
        _colorMapper = colorMapper;
        Mode = mode;
        Sources = sources;

        _soundSettings = new SoundMapSettings();

        ResultData = new SoundMapResultData(_soundSettings);
    }

    public SoundMapFrequencyField CreateFrequencyField(SoundMapFrequencyLevels levels)
    {
        Guard.ThrowIf.Argument.IsNull(levels, nameof(levels));

        // Read at call time, so the result points must already be in place. With no points yet,
        // only an empty level array passes the check below.
        var points = ResultData.ResultPoints;

        if (levels.PointLevels.Length != points.Count)
        {
            throw new ArgumentException("The number of levels differs from the number of map points.", nameof(levels));
        }

        // Capacity equals the point count so that MoveToImmutable, which requires Count to equal
        // Capacity, succeeds.
        var builder = ImmutableArray.CreateBuilder<AmplitudePoint>(points.Count);

        for (int i = 0; i < points.Count; i++)
        {
            builder.Add(new AmplitudePoint(points[i].Point, levels.PointLevels[i])
            {
                IsObstacle = points[i].IsObstacle
            });
        }

        return new SoundMapFrequencyField(Contour, _colorMapper, _soundSettings, builder.MoveToImmutable());
    }
}
