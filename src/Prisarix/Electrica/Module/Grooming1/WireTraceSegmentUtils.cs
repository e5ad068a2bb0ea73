/*
 * Holds the wizard's current trace segment and the work around it: comparing the laying settings
 * of two segments, copying those settings and letting the user pick segments on screen. The
 * current segment is kept only as an id, set by SetCurrentTrace or SelectCurrentTrace and read
 * back through a given net by GetCurrentTrace. Copying to many segments reloads all segments,
 * highlights them and loops over on-screen picks. Copying from a segment takes a single pick. Both
 * user-driven copies go through CopyDataFromTraceToTrace, which links the mount system, copies the
 * settings and saves the destination.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Traces.Trace.SegmentSelection;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using DbWireCanals = Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.Electrica.Module.Grooming1;

/// <summary>
/// Утилита работы с участком пути
/// </summary>
[Component]
public sealed class WireTraceSegmentUtils : IWireTraceSegmentUtils
{
    /// <summary>
    /// Highlights segments during the copy-to loop, receives each updated id and is reset when that
    /// loop ends.
    /// </summary>
    private readonly ICaeObjectHighlightService _caeObjectHighlightService;
    private readonly IAcadNetFactory _netFactory;
    private readonly IScaledSelectionService _scaledSelectionService;
    private readonly IWireTraceSegmentLoader _wireTraceSegmentLoader;
    private readonly IObjectLiveValidator _liveValidator;
    private readonly IDialogStack _dialogStack;
    private readonly ITraceTargetSelector _traceTargetSelector;

    /// <param name="caeObjectHighlightService">Сервис подстветки объектов</param>
    /// <param name="netFactory">Фабрика сетей</param>
    /// <param name="scaledSelectionService">Сервис выбора объекта, зависящий от экрана пользователя</param>
    /// <param name="wireTraceSegmentLoader">Сервис загрузки участков путей</param>
    /// <param name="liveValidator">Сервис валидации, что объект уже удален</param>
    /// <param name="dialogStack">Сервис стэка диалогов</param>
    /// <param name="traceTargetSelector">Сервис разрешения вертикального участка пути</param>
    public WireTraceSegmentUtils(
        [NotNull] ICaeObjectHighlightService caeObjectHighlightService,
        [NotNull] IAcadNetFactory netFactory,
        [NotNull] IScaledSelectionService scaledSelectionService,
        [NotNull] IWireTraceSegmentLoader wireTraceSegmentLoader,
        [NotNull] IObjectLiveValidator liveValidator,
        [NotNull] IDialogStack dialogStack,
        [NotNull] ITraceTargetSelector traceTargetSelector)
    {
        Guard.ThrowIf.Argument.IsNull(dialogStack);
        Guard.ThrowIf.Argument.IsNull(liveValidator);
        Guard.ThrowIf.Argument.IsNull(wireTraceSegmentLoader);
        Guard.ThrowIf.Argument.IsNull(scaledSelectionService);
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(caeObjectHighlightService);
        Guard.ThrowIf.Argument.IsNull(traceTargetSelector);
        _caeObjectHighlightService = caeObjectHighlightService;
        _netFactory = netFactory;
        _scaledSelectionService = scaledSelectionService;
        _wireTraceSegmentLoader = wireTraceSegmentLoader;
        _liveValidator = liveValidator;
        _dialogStack = dialogStack;
        _traceTargetSelector = traceTargetSelector;
    }

    /// <summary>
    /// Сравнивает два участка пути 
    /// </summary>
    /// <param name="firstTrace">Первый участок</param>
    /// <param name="secondTrace">Второй участок</param>
    /// <returns>true — участки пути равны</returns>
    public bool AreEquals(IScsWireTraceSegment firstTrace, IScsWireTraceSegment secondTrace)
    {
        Guard.ThrowIf.Argument.IsNull(firstTrace);
        Guard.ThrowIf.Argument.IsNull(secondTrace);

        // The same object counts as equal before any canal is read; otherwise a missing canal on
        // either side makes the segments unequal.
        if (firstTrace.Equals(secondTrace))
        {
            return true;
        }

        var firstCanal = firstTrace.Canal;
        var secondCanal = secondTrace.Canal;
        if (firstCanal is null || secondCanal is null)
        {
            return false;
        }

        if (!firstCanal.DbRef.Equals(secondCanal.DbRef))
        {
            return false;
        }

        if (!firstCanal.GroomingMethod.Equals(secondCanal.GroomingMethod))
        {
            return false;
        }

        if (!firstCanal.CanalType.Equals(secondCanal.CanalType))
        {
            return false;
        }

        // Canal types already match at this point. For types other than PIPE and GAS, only volumes
        // and spaces decide. PIPE and GAS also need matching cable limits and canal counts, so two
        // PIPE canals with CanalCount 2 and 3 are unequal even when their volumes are identical.
        if (firstCanal.CanalType != DbWireCanals.ScsCanalTypeEnum.PIPE &&
            firstCanal.CanalType != DbWireCanals.ScsCanalTypeEnum.GAS)
        {
            return CompareVolumes(firstTrace, secondTrace) && CompareSpaces(firstTrace, secondTrace);
        }

        if (!CompareCableOrTubeCanal(firstCanal, secondCanal))
        {
            return false;
        }

        return CompareVolumes(firstTrace, secondTrace) && CompareSpaces(firstTrace, secondTrace);
    }


    /// <summary>
    /// Compares the cable limit and the canal count settings. The limit count is compared only when
    /// the limit type is Count, so differing counts under another limit type still match.
    /// </summary>
    private static bool CompareCableOrTubeCanal(IScsCanal firstCanal, IScsCanal secondCanal)
    {
        //Кабели в канале
        if (!firstCanal.RestrictCablesType.Equals(secondCanal.RestrictCablesType))
        {
            return false;
        }

        if (firstCanal.RestrictCablesType == ScsRestrictionCablesInCanalEnum.Count)
        {
            if (!firstCanal.RestrictCablesCount.Equals(secondCanal.RestrictCablesCount))
            {
                return false;
            }
        }

        //Кол-во каналов
        if (firstCanal.AutoCanalCount != secondCanal.AutoCanalCount)
        {
            return false;
        }

        if (firstCanal.CanalCount != secondCanal.CanalCount)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Spaces are compared pairwise by index, so the same spaces in a different order are unequal;
    /// the separator count matters only when IsSeparators is set.
    /// </summary>
    private static bool CompareSpaces(IScsWireTraceSegment firstTrace, IScsWireTraceSegment secondTrace)
    {
        var firstCanalSpacesCount = firstTrace.CanalSpaces.Count;
        if (firstCanalSpacesCount != secondTrace.CanalSpaces.Count)
        {
            return false;
        }

        for (var i = 0; i < firstCanalSpacesCount; i++)
        {
            var firstSpace = firstTrace.CanalSpaces[i];
            var secondSpace = secondTrace.CanalSpaces[i];
            if (!firstSpace.IsSeparators.Equals(secondSpace.IsSeparators))
            {
                return false;
            }

            if (firstSpace.IsSeparators)
            {
                if (!firstSpace.SeparatorCount.Equals(secondSpace.SeparatorCount))
                {
                    return false;
                }
            }

            if (!firstSpace.GroomingType.Equals(secondSpace.GroomingType))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Volumes are compared pairwise by index on grooming type, PUE cable groups, size and max
    /// space; a count mismatch or any difference returns false.
    /// </summary>
    private static bool CompareVolumes(IScsWireTraceSegment firstTrace, IScsWireTraceSegment secondTrace)
    {
        var firstCanalVolumesCount = firstTrace.CanalVolumes.Count;
        if (firstCanalVolumesCount != secondTrace.CanalVolumes.Count)
        {
            return false;
        }

        for (var i = 0; i < firstCanalVolumesCount; i++)
        {
            var firstVolume = firstTrace.CanalVolumes[i];
            var secondVolume = secondTrace.CanalVolumes[i];
            if (!firstVolume.GroomingType.Equals(secondVolume.GroomingType))
            {
                return false;
            }

            var firstCablesPue = firstVolume.PueCableGroups;
            var secondCablesPue = secondVolume.PueCableGroups;
            if (firstCablesPue.Count != secondCablesPue.Count)
            {
                return false;
            }

            if (!firstCablesPue.EqualsCollection(secondCablesPue))
            {
                return false;
            }

            if (!firstVolume.VolumeSize.Equals(secondVolume.VolumeSize))
            {
                return false;
            }

            if (!firstVolume.MaxSpace.Equals(secondVolume.MaxSpace))
            {
                return false;
            }
        }

        return true;
    }


    /// <summary>
    /// Копирует параметры системы прокладки, объемы и пространства из первого участка пути во второй
    /// </summary>
    /// <param name="firstTrace">Первый участок</param>
    /// <param name="secondTrace">Второй участок</param>
    public void CopyFromFirstToSecond(IScsWireTraceSegment firstTrace, IScsWireTraceSegment secondTrace)
    {
        Guard.ThrowIf.Argument.IsNull(firstTrace);
        Guard.ThrowIf.Argument.IsNull(secondTrace);

        var firstCanal = firstTrace.Canal;
        var lastCanal = secondTrace.Canal;
        // Only the method, the cable limit and the canal count settings are written onto the
        // second canal; its other canal properties stay as they are.
        lastCanal.GroomingMethod = firstCanal.GroomingMethod;
        lastCanal.RestrictCablesCount = firstCanal.RestrictCablesCount;
        lastCanal.RestrictCablesType = firstCanal.RestrictCablesType;
        lastCanal.AutoCanalCount = firstCanal.AutoCanalCount;
        lastCanal.CanalCount = firstCanal.CanalCount;
        // Volumes and spaces are replaced, not merged: the second segment's lists are cleared and
        // refilled with GetCopy results from the first.
        secondTrace.CanalVolumes.Clear();
        foreach (var canalVolume in firstTrace.CanalVolumes)
        {
            secondTrace.CanalVolumes.Add(canalVolume.GetCopy());
        }

        secondTrace.CanalSpaces.Clear();
        foreach (var canalSpace in firstTrace.CanalSpaces)
        {
            secondTrace.CanalSpaces.Add(canalSpace.GetCopy());
        }

        // Attachment entries are cleared and then added as they are from the first segment's list,
        // without GetCopy.
        secondTrace.CableVolumeAttachment.Clear();
        secondTrace.CableVolumeAttachment.VolumeAttachments.AddRange(
            firstTrace.CableVolumeAttachment.VolumeAttachments
        );
    }

    private void CopyDataToTraces(IScsWireTraceSegment traceIn,
        List<IScsWireTraceSegment> scsWireTraceSegments)
    {
        // A separate net is opened for the objects the user picks, while traceIn comes from the
        // loader's net.
        var net = _netFactory.NewNet();
        try
        {
            // Before picking starts, traceIn and the loaded segments are highlighted by a
            // TracesHighlighter built with this utility.
            var highlighter = new TracesHighlighter(_caeObjectHighlightService, this);
            highlighter.HighlightTraces(traceIn, scsWireTraceSegments);
            // Selection repeats until the user picks nothing, and each round can update several
            // segments.
            while (true)
            {
                var globalIds = _scaledSelectionService.SelectWoSet($"\n{WireCommonLocalizationDictionary.SWIRE_TRACE_SEGMENT.GetLocalizedString()}");
                if (globalIds is null || globalIds.IsEmpty())
                {
                    return;
                }

                // A null id ends the current round of picks, and a picked object that is not a
                // segment ends the whole copy.
                foreach (var globalId in globalIds)
                {
                    if (globalId.IsNull)
                    {
                        break;
                    }

                    var trace = net.OpenObject(globalId) as IScsWireTraceSegment;
                    if (trace is null)
                    {
                        return;
                    }

                    // A pick whose resolved target does not share the source canal's prototype
                    // reference is skipped without any message.
                    if (!TryResolveDestination(trace, traceIn.Canal?.DbRef, out var destination))
                    {
                        continue;
                    }

                    CopyDataFromTraceToTrace(traceIn, destination, GroomingItem.LinkService);
                    // The picked id, not the id of the resolved destination, is passed to the
                    // highlight service.
                    _caeObjectHighlightService.AddTrueObject(globalId);
                }
            }
        }
        catch (Exception e)
        {
            // Exceptions are logged instead of rethrown, and the finally block clears highlighting
            // in every case.
            ExceptionLogger.Log(e);
        }
        finally
        {
            _caeObjectHighlightService.Reset();
        }
    }

    /// <summary>
    ///  Загружает и при необходимости считает распределение по системам прокладки для всех (пользователь выбирает на экране) участков путей. Пользователь выбирает на экране
    /// </summary>
    /// <param name="traceIn">Участок пути, с которым копируем одинаковые участки</param>
    public void CopyDataToTraces(IScsWireTraceSegment traceIn)
    {
        Guard.ThrowIf.Argument.IsNull(traceIn);
        // The source must resolve to a segment with a mounting system; otherwise nothing is
        // copied.
        if (!_traceTargetSelector.TrySelect(traceIn, static segment => segment.HasMountSystem, out var source))
        {
            return;
        }

        // All segments are reloaded with grooming and volumes recalculated, and the source is then
        // looked up among them by AcId so the copy starts from fresh data. The guard throws if the
        // source is absent.
        var segments = _wireTraceSegmentLoader.GetTraceSegments();
        var trace = segments.FirstOrDefault(s => s.AcId.Equals(source.AcId));
        Guard.ThrowIf.Variable.IsNull(trace);
        CopyDataToTraces(trace, segments);
    }

    /// <summary>
    /// Копирует данные из выбранного пользователем на экране участка пути в заданный участок
    /// </summary>
    /// <param name="trace">Участок пути, в который копируем данные из выбранного пользователем участка</param>
    public void CopyDataFromTraces(IScsWireTraceSegment trace)
    {
        Guard.ThrowIf.Argument.IsNull(trace);
        if (!_traceTargetSelector.TrySelect(trace, static segment => segment.HasMountSystem, out var currentTrace))
        {
            return;
        }

        // The user picks the source in the current segment's net; an empty or non-segment pick
        // ends the call.
        var traceIn = SelectTrace(currentTrace.Net);
        if (traceIn is null)
        {
            return;
        }

        CopyDataFromTraceToTrace(traceIn, currentTrace, GroomingItem.LinkService);
    }

    private bool TryResolveDestination(IScsWireTraceSegment traceOut, IDbObject? dbRef, [NotNullWhen(true)] out IScsWireTraceSegment? destination)
    {
        // The selector is asked for a target that shares the prototype reference, and its result
        // is checked again, so a returned target that fails the test is still rejected.
        return _traceTargetSelector.TrySelect(traceOut, segment => HasDbRef(segment, dbRef), out destination) &&
               HasDbRef(destination, dbRef);
    }

    private static bool HasDbRef(IScsWireTraceSegment trace, IDbObject? dbRef)
    {
        // For a vertical structure segment, the canal can come from its parent through
        // SelfOrParentCanal; other segments use their own canal. A missing canal or reference
        // gives false.
        var verticalSegment = trace as Prisarix.ObjectLib.WireCommon.Traces.Trace.ScsVerticalStructSegment;
        var effectiveCanal = verticalSegment?.SelfOrParentCanal ?? trace.Canal;
        var effectiveDbRef = effectiveCanal?.DbRef;
        return effectiveDbRef is not null && effectiveDbRef.Equals(dbRef);
    }

    /// <summary>
    /// Копирует данные из одного участка пути в другой (группы кабелей и способ прокладки)
    /// </summary>
    /// <param name="initialTrace">Первый участок</param>
    /// <param name="destinationTrace">Второй участок</param>
    /// <param name="canalDbLinkService">Сервис отвечающий за связь системы прокладки с прототипом</param>
    public void CopyDataFromTraceToTrace(IScsWireTraceSegment initialTrace, IScsWireTraceSegment destinationTrace, IScsCanalDbLinkService canalDbLinkService)
    {
        Guard.ThrowIf.Argument.IsNull(initialTrace);
        Guard.ThrowIf.Argument.IsNull(destinationTrace);
        Guard.ThrowIf.Argument.IsNull(canalDbLinkService);

        // Copying is skipped when either side has no canal or both have the same AcId, so a
        // segment is never copied onto itself.
        if (initialTrace.Canal is null ||
            destinationTrace.Canal is null ||
            initialTrace.AcId == destinationTrace.AcId)
        {
            return;
        }
        // The mount system link is set from the source canal's Db before the settings are copied,
        // and only the destination is saved.
        canalDbLinkService.SetMountSystem(initialTrace.Canal.Db, destinationTrace.Canal);
        CopyFromFirstToSecond(initialTrace, destinationTrace);
        destinationTrace.Save();
    }

    /// <summary>
    /// Возвращает выбранный участок пути
    /// </summary>
    /// <param name="net">Текущая сеть</param>
    /// <returns>null, если выбор отменен</returns>
    [CanBeNull]
    private IScsWireTraceSegment SelectTrace(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        // One object is picked, and a null id returns null.
        var globalId = _scaledSelectionService.SelectWo($"\n{WireCommonLocalizationDictionary.SWIRE_TRACE_SEGMENT.GetLocalizedString()}");
        if (globalId.IsNull)
        {
            return null;
        }
        var currentTrace = net.OpenObject(globalId);
        // A directly picked segment goes to the selector without a predicate; the selector's
        // result is returned, or null if it fails.
        if (currentTrace is IScsWireTraceSegment segment)
        {
            return _traceTargetSelector.TrySelect(segment, out var destination) ? destination : null;
        }

        // For a complex object, the user first chooses a sub-object in a tree dialog, and the
        // selector runs on that choice.
        if (currentTrace is IAcadComplex complex)
        {
            var complexSubObject = GetComplexSubObject(complex);
            if (complexSubObject is not null)
            {
                return _traceTargetSelector.TrySelect(complexSubObject, out var destination) ? destination : null;
            }
        }

        return null;
    }

    private IScsWireTraceSegment GetComplexSubObject(IAcadObject complex)
    {
        using var treeForm = new TreePropertyPageForm();
        treeForm.SetFilter(Prisarix.CAE.Module.PropertyGrid.RedundantFilter);
        treeForm.SetRoot(complex);
        treeForm.ShowDialogOnOwner(_dialogStack);
        // The complex is saved whatever the dialog result; a sub-object is returned only on OK and
        // only if its owning node is a segment.
        complex.Save();
        return treeForm.DialogResult != DialogResult.OK ? null : treeForm.SelectedItem?.MainAcadNodeOwner as IScsWireTraceSegment;
    }

    /// <summary>
    /// Id of the current segment, shared by wizard calls; ResetCurrentTrace and an empty
    /// SelectCurrentTrace pick set it to an empty GlobalId.
    /// </summary>
    private GlobalId CurrentTraceId { get; set; }

    /// <summary>
    /// Возвращает выбранный участок пути
    /// </summary>
    /// <param name="net">Текущая сеть</param>
    /// <returns>Выбранный участок пути</returns>
    /// <exception cref="Exception">CurrentTraceId не должен быть нулевым</exception>
    /// <exception cref="Exception">CurrentTrace не должен быть null. Это неправильный CurrentTraceId</exception>
    public IScsWireTraceSegment GetCurrentTrace(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        // Throws instead of returning null, so callers must set a segment or check IsCurrentTrace
        // first. The id is opened in the given net, so each caller gets an object from its own
        // net.
        if (CurrentTraceId.IsNull)
        {
            throw new Exception("CurrentTraceId mustn't be null");
        }

        if (net.OpenObject(CurrentTraceId) is not IScsWireTraceSegment currentTrace)
        {
            throw new Exception("CurrentTrace mustn't be null. Wrong CurrentTraceId");
        }

        return currentTrace;
    }

    /// <summary>
    /// Устанавливает текущий участок пути
    /// </summary>
    /// <param name="trace">Участок пути для копирования</param>
    public void SetCurrentTrace(IScsWireTraceSegment trace)
    {
        Guard.ThrowIf.Argument.IsNull(trace);
        CurrentTraceId = trace.AcId;
    }

    /// <summary>
    /// Копирует свойства из выбранного пользователем (через выбор на экране) участка пути в текущий
    /// </summary>
    public void CopyDataFromCurrentTraceTo(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        // Copies from a segment the user picks into the current segment.
        CopyDataFromTraces(GetCurrentTrace(net));
    }

    /// <summary>
    /// Копирует свойства из текущего участка пути в другие(через выбор на экране) пользователем
    /// </summary>
    public void CopyDataToCurrentTrace(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        // Copies the current segment's settings into segments the user picks, after reloading all
        // segments.
        CopyDataToTraces(GetCurrentTrace(net));
    }

    /// <summary>
    /// Есть текущий тракт?
    /// </summary>
    public bool IsCurrentTrace
    {
        get
        {
            if (CurrentTraceId.IsNull)
            {
                return false;
            }

            // A set id counts only while its object is still alive, so a deleted segment makes
            // this false without clearing the id.
            return _liveValidator.IsObjectAlive(CurrentTraceId);
        }
    }

    /// <summary>
    /// Обнуляет текущий тракт
    /// </summary>
    public void ResetCurrentTrace()
    {
        CurrentTraceId = new GlobalId();
    }

    /// <summary>
    /// Выбирает текущий тракт 
    /// </summary>
    public IScsWireTraceSegment? SelectCurrentTrace(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        var trace = SelectTrace(net);
        // An empty pick clears the stored id, so IsCurrentTrace then returns false.
        CurrentTraceId = trace is null ? default : trace.AcId;
        return trace;
    }
}
