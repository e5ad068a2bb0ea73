/*
 * Recalculates and stores the sound map of one contour. A contour without an acoustic mode is
 * rejected with an exception. Otherwise the notifier sources are collected and the old grid is
 * deleted. When there are no sources, or the grid cannot be built, the stored levels are reset to
 * zero and the method stops. On success the per-frequency levels are calculated, their audible
 * ranges are written to the contour's extension, and one grid is drawn for each frequency the mode
 * asks to draw. The old grid is deleted before any early return, so a contour that has lost its
 * sources ends up with no grid and zero ranges.
 */
using System;
using System.Collections.Immutable;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.RayTracing;
using Prisarix.CAE.DotFields;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.SoundMap;
using Prisarix.OPS.Module.SoundMap.Colors;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.OpsModule;
using Prisarix.Utils;

namespace Prisarix.OPS.Module.SoundMap;

/// <summary>
///     Сервис управления звуковой картой: проверка источников, расчет и подготовка
///     данных для вывода сценарием CAD-команды.
/// </summary>
[Component]
public sealed class OpsSoundLevelCalcService : IOpsSoundLevelCalcService
{
    private readonly ISoundColorMapper _soundColorMapper;
    private readonly IDotFieldGridBuilder _dotFieldGridBuilder;
    private readonly IOpsSoundMapHitTesterBuilder _hitTesterBuilder;
    private readonly ISoundGridFieldService _soundGridFieldService;
    private readonly IOpsSoundMapCalculator _soundMapCalculator;

    /// <summary>
    ///     Создает сервис расчета звуковой карты (DI).
    /// </summary>
    public OpsSoundLevelCalcService(
        ISoundColorMapper soundColorMapper,
        IDotFieldGridBuilder dotFieldGridBuilder,
        IOpsSoundMapHitTesterBuilder hitTesterBuilder,
        ISoundGridFieldService soundGridFieldService,
        IOpsSoundMapCalculator soundMapCalculator)
    {
        Guard.ThrowIf.Argument.IsNull(soundColorMapper);
        Guard.ThrowIf.Argument.IsNull(dotFieldGridBuilder);
        Guard.ThrowIf.Argument.IsNull(hitTesterBuilder);
        Guard.ThrowIf.Argument.IsNull(soundGridFieldService);
        Guard.ThrowIf.Argument.IsNull(soundMapCalculator);

        _soundColorMapper = soundColorMapper;
        _dotFieldGridBuilder = dotFieldGridBuilder;
        _hitTesterBuilder = hitTesterBuilder;
        _soundGridFieldService = soundGridFieldService;
        _soundMapCalculator = soundMapCalculator;
    }

    #region IOpsSoundLevelCalcService members

    public void CalculateSoundMap(IAcadContour contour)
    {
        Guard.ThrowIf.Argument.IsNull(contour);
        // Throws InvalidOperationException rather than skipping. Callers are expected to check the
        // mode first, as the command action does.
        if (!OpsAcousticMode.TryForContour(contour, out OpsAcousticMode acousticMode))
        {
            throw new InvalidOperationException(
                "A sound map is calculated only for a contour with a warning zone.");
        }

        ImmutableArray<OpsNotifierInConeChecker> notifierChecks =
            OpsSoundMapSources.Collect(contour, acousticMode);
        // The cast throws InvalidCastException for a contour that is not an area contour. It runs
        // before the empty-sources check, so every contour that gets this far loses its previous
        // grid.
        _soundGridFieldService.DeleteGrid((IAreaContour)contour);
        if (notifierChecks.IsEmpty)
        {
            ResetCalculatedSoundLevels(contour);

            return;
        }

        // One hit tester is shared by grid building and level calculation, so both see the same
        // obstacles.
        IContourRayHitTester hitTester = _hitTesterBuilder.Build(contour);
        SoundMapData calculationData = new(
            contour,
            CreateColorMapper(contour),
            acousticMode,
            notifierChecks);
        // BuildGrid fills calculationData.ResultData in place. A false result is treated like
        // having no sources.
        if (!_dotFieldGridBuilder.BuildGrid(calculationData.ResultData, hitTester))
        {
            ResetCalculatedSoundLevels(contour);

            return;
        }

        ConstantDictionary<SoundFrequency, SoundMapFrequencyLevels> frequencyLevels =
            _soundMapCalculator.Calculate(calculationData, hitTester);
        StoreCalculatedSoundLevels(contour, frequencyLevels);
        // Only the mode's FrequenciesToDraw get a drawn field. Stored ranges still cover every
        // frequency.
        foreach (SoundFrequency frequency in acousticMode.FrequenciesToDraw)
        {
            _soundGridFieldService.DrawGrid(
                calculationData.CreateFrequencyField(frequencyLevels[frequency]),
                frequency);
        }
    }

    #endregion

    /// <summary>
    /// The lower colour bound is the contour's required notifier level, or the base mapper's
    /// minimum when the extension is missing or gives null. The upper bound is the base maximum
    /// plus one. For example, a required level of 75 and a maximum of 120 give a 75 to 121 mapper.
    /// </summary>
    private LimitedSoundColorMapper CreateColorMapper(IExtensionableObject contour)
    {
        var extension = contour.GetExtension<IOpsAcousticContourExtension>();
        double minimum = extension?.RequiredNotifierSoundLevel ?? _soundColorMapper.MinSoundLevel;

        return new LimitedSoundColorMapper(_soundColorMapper, minimum, _soundColorMapper.MaxSoundLevel + 1);
    }

    /// <summary>
    /// Writes one range per entry of SoundFrequencies.All, not just per calculated frequency. A
    /// frequency missing from the result gets 0 to 0. The return value of TryGetAudibleRange is not
    /// checked, so whatever it writes to its out values is stored. All ranges are persisted with a
    /// single SaveMe at the end. Contours without a sound pressure level extension are left
    /// untouched.
    /// </summary>
    private static void StoreCalculatedSoundLevels(
        IExtensionableObject contour,
        ConstantDictionary<SoundFrequency, SoundMapFrequencyLevels> frequencyLevels)
    {
        if (!contour.TryGetExtension<IOpsSoundPressureLevelExtension>(out var extension))
        {
            return;
        }

        foreach (SoundFrequency frequency in SoundFrequencies.All)
        {
            double minimum = 0;
            double maximum = 0;
            if (frequencyLevels.TryGetValue(frequency, out SoundMapFrequencyLevels levels))
            {
                levels.TryGetAudibleRange(out minimum, out maximum);
            }

            extension.SetCalculatedRange(frequency, new SoundPressureLevelRange(minimum, maximum));
        }

        extension.SaveMe();
    }

    /// <summary>
    /// An empty dictionary makes every frequency fall back to the 0 to 0 range.
    /// </summary>
    private static void ResetCalculatedSoundLevels(IExtensionableObject contour)
    {
        StoreCalculatedSoundLevels(
            contour,
            ConstantDictionary.CreateBuilder<SoundFrequency, SoundMapFrequencyLevels>(0).MoveToConstant());
    }
}
