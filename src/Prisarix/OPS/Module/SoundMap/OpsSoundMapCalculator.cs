/*
 * Computes, for every sample point of a sound map and every frequency the acoustic mode lists, a
 * level combined from all notifiers that reach that point. Calculate turns the notifiers into
 * SoundSource records with one emitter level per frequency and builds a matching correction array.
 * It wraps both with the hit tester in a SoundScene, which feeds each reachable source's levels
 * into one superposition calculator per frequency for each point in turn. All per-frequency arrays
 * follow the order of FrequenciesToCalculate.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

using JetBrains.Annotations;

using Prisarix.Acad.RayTracing;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.OpsModule;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;


namespace Prisarix.OPS.Module.SoundMap;


[Component]
public sealed class OpsSoundMapCalculator : IOpsSoundMapCalculator
{
    private readonly IOpsFrequencyCorrectionProvider _frequencyCorrectionProvider;


    public OpsSoundMapCalculator(IOpsFrequencyCorrectionProvider frequencyCorrectionProvider)
    {
        Guard.ThrowIf.Argument.IsNull(frequencyCorrectionProvider, nameof(frequencyCorrectionProvider));
        _frequencyCorrectionProvider = frequencyCorrectionProvider;
    }


    public ConstantDictionary<SoundFrequency, SoundMapFrequencyLevels> Calculate(
        SoundMapData soundMapData,
        IContourRayHitTester hitTester)
    {
        Guard.ThrowIf.Argument.IsNull(hitTester, nameof(hitTester));
        Guard.ThrowIf.Argument.IsNull(soundMapData, nameof(soundMapData));

        OpsAcousticMode mode = soundMapData.Mode;
        ImmutableArray<SoundFrequency> frequencies = mode.FrequenciesToCalculate;
        var soundScene = new SoundScene(
            CreateSources(soundMapData.Sources, frequencies, mode),
            GetCorrections(mode, frequencies),
            hitTester,
            mode);
        List<AmplitudePoint> sourcePoints = soundMapData.ResultData.ResultPoints;

        // builders, superPositions, _corrections and each source's FrequencyEmitterLevels share
        // index i for frequencies[i], so a level is only ever paired with the correction of the
        // same frequency while all these arrays keep that order.
        ImmutableArray<double>.Builder[] builders = new ImmutableArray<double>.Builder[frequencies.Length];
        OpsSoundSuperPositionCalculator[] superPositions = new OpsSoundSuperPositionCalculator[frequencies.Length];

        for (int i = 0; i < frequencies.Length; i++)
        {
            // The capacity equals the point count and exactly one value is added per point below,
            // which MoveToImmutable requires or it throws.
            builders[i] = ImmutableArray.CreateBuilder<double>(sourcePoints.Count);
            superPositions[i] = new OpsSoundSuperPositionCalculator();
        }

        foreach (AmplitudePoint sourcePoint in sourcePoints)
        {
            // Result points are stored relative to the hit tester's base point, so BasePoint
            // (1000, 2000, 0) plus (50, 60, 0) gives the absolute point (1050, 2060, 0);
            // IsReachable subtracts it again for the ray test.
            Point3d calculatePoint = sourcePoint.Point + hitTester.BasePoint;

            soundScene.AddPointLevels(calculatePoint, superPositions);

            for (int i = 0; i < frequencies.Length; i++)
            {
                // Each calculator is read, then reset, once per point, so one instance per
                // frequency serves every point.
                builders[i].Add(superPositions[i].SuperPositionValue);
                superPositions[i].Reset();
            }
        }

        ConstantDictionary<SoundFrequency, SoundMapFrequencyLevels>.Builder builder =
            ConstantDictionary.CreateBuilder<SoundFrequency, SoundMapFrequencyLevels>(0);

        // With no result points each frequency still gets an entry, holding an empty level array;
        // with no frequencies the dictionary is empty.
        for (int i = 0; i < frequencies.Length; i++)
        {
            builder.Add(frequencies[i], new SoundMapFrequencyLevels(builders[i].MoveToImmutable()));
        }

        return builder.MoveToConstant();
    }


    /// <summary>
    /// Gives one correction per frequency in the same order; when the mode is not frequency
    /// dependent every entry is 0.0, so the length still equals the frequency count and
    /// _corrections[i] stays valid.
    /// </summary>
    private ImmutableArray<double> GetCorrections(
        OpsAcousticMode mode,
        ImmutableArray<SoundFrequency> frequencies)
    {
        ImmutableArray<double>.Builder builder =
            ImmutableArray.CreateBuilder<double>(frequencies.Length);

        foreach (SoundFrequency frequency in frequencies)
        {
            builder.Add(mode.IsFrequencyDependent
                ? _frequencyCorrectionProvider.GetCorrection(frequency)
                : 0.0);
        }

        return builder.MoveToImmutable();
    }


    /// <summary>
    /// Builds one SoundSource per notifier with a level for each frequency in order; secondary
    /// emitters are asked for a level that also depends on the mode, other emitters only on the
    /// frequency.
    /// </summary>
    private static ImmutableArray<SoundSource> CreateSources(
        ImmutableArray<OpsNotifierInConeChecker> notifiers,
        ImmutableArray<SoundFrequency> frequencies,
        OpsAcousticMode mode)
    {
        ImmutableArray<SoundSource>.Builder sources = ImmutableArray.CreateBuilder<SoundSource>(notifiers.Length);

        foreach (OpsNotifierInConeChecker coneChecker in notifiers)
        {
            ImmutableArray<double>.Builder levels = ImmutableArray.CreateBuilder<double>(frequencies.Length);

            foreach (SoundFrequency frequency in frequencies)
            {
                double sourceLevel = coneChecker.SoundEmitter is IOpsSecondarySoundEmitter secondarySoundEmitter
                    ? secondarySoundEmitter.GetSourceLevel(frequency, mode)
                    : coneChecker.SoundEmitter.GetSourceLevel(frequency);

                levels.Add(sourceLevel);
            }

            sources.Add(new SoundSource(coneChecker, levels.MoveToImmutable()));
        }

        return sources.MoveToImmutable();
    }


    private sealed record SoundSource(
        OpsNotifierInConeChecker ConeChecker,
        ImmutableArray<double> FrequencyEmitterLevels);


    private sealed class SoundScene
    {
        private readonly ImmutableArray<SoundSource> _sources;
        private readonly ImmutableArray<double> _corrections;
        private readonly IContourRayHitTester _hitTester;
        private readonly double _measurementHeightMm;
        private readonly double _maxListenerDistanceMm;


        public SoundScene(ImmutableArray<SoundSource> sources, ImmutableArray<double> corrections,
            IContourRayHitTester hitTester, OpsAcousticMode mode)
        {
            Guard.ThrowIf.Argument.IsNull(hitTester, nameof(hitTester));
            Guard.ThrowIf.Argument.IsNull(mode, nameof(mode));

            _sources = sources;
            _corrections = corrections;
            _hitTester = hitTester;
            _measurementHeightMm = mode.MeasurementHeightMm;
            _maxListenerDistanceMm = mode.MaxListenerDistanceMm;
        }


        public void AddPointLevels(Point3d calculatePoint, OpsSoundSuperPositionCalculator[] superPositions)
        {
            Guard.ThrowIf.Argument.IsNull(superPositions, nameof(superPositions));

            foreach (SoundSource source in _sources)
            {
                if (!IsReachable(calculatePoint, source.ConeChecker))
                {
                    continue;
                }

                double distance = source.ConeChecker.SoundEmitter.GetDistanceToPointM(calculatePoint, _measurementHeightMm);

                for (int i = 0; i < superPositions.Length; i++)
                {
                    double sourceLevel = source.FrequencyEmitterLevels[i];

                    // A secondary emitter whose level at this frequency is zero within
                    // EqualsWithEpsilon's tolerance adds nothing and is skipped, while a zero
                    // level from any other emitter still goes through GetListenerLevelAtDistance.
                    if (sourceLevel.EqualsWithEpsilon(0.0) &&
                        source.ConeChecker.SoundEmitter is IOpsSecondarySoundEmitter)
                    {
                        continue;
                    }

                    superPositions[i].AddSoundLevel(
                        sourceLevel.GetListenerLevelAtDistance(distance, _corrections[i]));
                }
            }
        }


        /// <summary>
        /// A point counts as reached only if it lies in the notifier's cone, within the listener
        /// distance, and the hit tester finds a path; each test returns early, so the ray test runs
        /// only after both others pass.
        /// </summary>
        private bool IsReachable(Point3d calculatePoint, OpsNotifierInConeChecker notifier)
        {
            if (!notifier.IsPointInCone(calculatePoint))
            {
                return false;
            }

            if (!IsWithinListenerDistance(calculatePoint, notifier.SoundEmitter))
            {
                return false;
            }

            // Both ends move into the hit tester's frame by subtracting BasePoint and get Z equal
            // to the measurement height, so the ray is tested in one horizontal plane whatever the
            // emitter's own height.
            Point3d emitterPoint = notifier.SoundEmitter.EmitterAreaPosition - _hitTester.BasePoint;
            Point3d calculateRelativePoint = calculatePoint - _hitTester.BasePoint;

            emitterPoint = new Point3d(emitterPoint.X, emitterPoint.Y, _measurementHeightMm);
            calculateRelativePoint = new Point3d(calculateRelativePoint.X, calculateRelativePoint.Y, _measurementHeightMm);

            return _hitTester.IsPointReachable(emitterPoint, calculateRelativePoint);
        }


        /// <summary>
        /// A positive-infinite limit means no limit and skips the distance computation; the
        /// compared distance comes from GetDistanceToPoint, not the GetDistanceToPointM used for
        /// the level.
        /// </summary>
        private bool IsWithinListenerDistance(Point3d calculatePoint, IOpsSoundEmitter soundEmitter)
        {
            if (double.IsPositiveInfinity(_maxListenerDistanceMm))
            {
                return true;
            }

            double distance = soundEmitter.GetDistanceToPoint(calculatePoint, _measurementHeightMm);

            return distance.LessOrEqual(_maxListenerDistanceMm);
        }
    }
}
