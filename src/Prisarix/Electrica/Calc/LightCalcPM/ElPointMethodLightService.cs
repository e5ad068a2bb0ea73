/*
 * Runs the point-method lighting calculation for one or several drawing contours and shows the
 * results in modal windows. On construction the service registers itself as the static
 * PmCalcLightService of ElRoomExtension and LightingAreaContour. A contour qualifies when it
 * implements ILpmAreaCore itself or carries an ElRoomExtension. PrepareZone turns each qualifying
 * contour into an LpmInputData: it gathers the lightings, copies the work surface height into the
 * settings and computes the rects, and only then does the progress calculation run. Legend colour
 * settings are loaded before each run and saved only after a result window has closed, so a run
 * where no zone completes saves nothing.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Objects;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Electrica;
using Prisarix.Utils.Point3d;
using Prisarix.ObjectLib.ESN.Ifaces;
using System.Linq;

namespace Prisarix.Electrica.Calc.LightCalcPM;

/// <summary>
/// Обёртка над методом, рассчитывающим зоны по методу Линейных источников
/// </summary>
[Component(AutoActivate = true)]
public sealed class ElPointMethodLightService : IElPointMethodLightService, ILightCalcService
{
    private readonly ILegendColorService _legendColorService;
    private readonly IDialogStack _dialogStack;
    private readonly ICursor _cursor;
    private readonly ILpmProgressCalculation _progressCalculation;

    public ElPointMethodLightService(
        ILegendColorService legendColorService,
        IDialogStack dialogStack,
        ICursor cursor,
        ILpmProgressCalculation progressCalculation)
    {
        Guard.ThrowIf.Argument.IsNull(progressCalculation);
        Guard.ThrowIf.Argument.IsNull(cursor);
        Guard.ThrowIf.Argument.IsNull(dialogStack);
        Guard.ThrowIf.Argument.IsNull(legendColorService);

        _legendColorService = legendColorService;
        _dialogStack = dialogStack;
        _cursor = cursor;
        _progressCalculation = progressCalculation;

        // These static assignments let room extensions and lighting area contours reach this
        // service; if several instances are constructed, the last one overwrites the earlier ones.
        ElRoomExtension.PmCalcLightService = this;
        LightingAreaContour.PmCalcLightService = this;
    }

    public void CalcLight(IAcadContour contour)
    {
        Guard.ThrowIf.Argument.IsNull(contour);

        // A null contour throws through the guard, while a contour that is not supported is
        // silently ignored.
        if (CanCalcLight(contour))
        {
            CalculateLightInContour(contour);
        }
    }

    public bool CanCalcLight(IAcadContour contour)
    {
        if (contour is null)
        {
            return false;
        }

        // The found area is thrown away here; CreateLpmInputData looks it up again when the zone
        // is prepared.
        return TryGetLpmArea(contour, out _);
    }

    public bool SupportsMultiple => true;

    private bool CanCalcLightMulti(ReadOnlyList<IAcadContour> contours)
    {
        // The empty check is needed because All returns true for an empty sequence; beyond that,
        // one unsupported contour rejects the whole batch.
        if (contours.Count == 0)
        {
            return false;
        }
        return contours.All(CanCalcLight);
    }

    public void CalcLightMulti(ReadOnlyList<IAcadContour> contours)
    {
        if (!CanCalcLightMulti(contours))
        {
            return;
        }
        CalculateLightInContours(contours);
    }

    /// <summary>
    /// Выполнить расчёт для переданной зоны и отобразить результаты расчёта
    /// </summary>
    /// <param name="contour">Зона, в которой необходимо выполнить расчёт</param>
    private void CalculateLightInContour(IAcadContour contour)
    {
        Guard.ThrowIf.Argument.IsNull(contour);

        // иначе запускается расчёт
        using (_cursor.SetCursor(Cursors.WaitCursor))
        {
            // Load rereads the schemes from the settings file and resets the active scheme, so the
            // result form sees the stored legend.
            _legendColorService.Load();

            var resultForm = new LpmResultsForm();
            var zone = PrepareZone(contour);

            // Run takes a collection, so the single zone is wrapped in a one-element collection
            // expression.
            _progressCalculation.Run([zone]);

            // The zone counts as done only when its PmCalcComplete flag is set; otherwise no
            // window is shown and the legend is not saved.
            if (!IsCalculated(zone))
            {
                return;
            }

            // загружаем параметры цветовой легенды
            resultForm.SetData(zone, _legendColorService);

            // открываем окно результатов
            ShowModal(resultForm);

            // Save runs only after the modal result window has returned.
            _legendColorService.Save();
        }
    }

    /// <summary>
    /// Выполнить расчёт для переданных зон и отобразить результаты расчёта
    /// </summary>
    /// <param name="contours">Зоны, в которых необходимо выполнить расчёт</param>
    private void CalculateLightInContours(ReadOnlyList<IAcadContour> contours)
    {
        // иначе запускается расчёт
        using (_cursor.SetCursor(Cursors.WaitCursor))
        {
            _legendColorService.Load();

            // All zones are prepared first and then passed to a single Run call, so the progress
            // calculation handles the whole batch at once.
            var allZones = contours.Select(PrepareZone).ToList();
            _progressCalculation.Run(allZones);

            // получаем помещения с расчётом
            var calculatedZones = allZones.Where(IsCalculated).ToList();

            // Zones whose calculation did not complete are dropped; when none remain, nothing is
            // shown and nothing is saved.
            if (calculatedZones.Count == 0)
            {
                return;
            }

            ShowMultiResults(calculatedZones);
            _legendColorService.Save();
        }
    }

    /// <summary>
    /// Подготовить зону к расчёту
    /// </summary>
    /// <param name="contour">Зона</param>
    /// <returns>Данные исходного расчёта</returns>
    private LpmInputData PrepareZone(IAcadContour contour)
    {
        Guard.ThrowIf.Argument.IsNull(contour);

        var zone = CreateLpmInputData(contour);
        zone.ObtainLightings();
        // запрашиваем Z-координату рабочей поверхности
        zone.Settings.H = zone.LpmArea.WorkSurfaceHeightMm;
        // CalculateRects is called last, after the lightings and the work surface height H are in
        // place.
        zone.CalculateRects();

        return zone;
    }

    /// <summary>
    /// Создать экземпляр данных расчёта
    /// </summary>
    /// <param name="contour">Контур области расчёта</param>
    /// <returns>Экземпляр данных расчёта</returns>
    internal LpmInputData CreateLpmInputData(IAcadContour contour)
    {
        Guard.ThrowIf.Argument.IsNull(contour);
        // The bool result is ignored; within this class the method is reached only for contours
        // that CanCalcLight has already accepted.
        TryGetLpmArea(contour, out ILpmAreaCore? area);
        return new LpmInputData(area, _legendColorService);
    }

    private static bool TryGetLpmArea(IAcadContour contour, [NotNullWhen(true)] out ILpmAreaCore? area)
    {
        // сначала проверяем на непосредственную реализацию (для пользовательских зон)
        if (contour is ILpmAreaCore result)
        {
            // The direct implementation is checked first, so a contour that is itself an area is
            // used even if it also carries a room extension.
            area = result;
            return true;
        }
        // проверяем наличие расширений электрического помещения
        area = contour.GetExtension<ElRoomExtension>();
        return area is not null;
    }

    private static bool IsCalculated(LpmInputData zone) => zone.LpmArea.LpmCalcData.PmCalcComplete;

    private void ShowMultiResults(IReadOnlyList<LpmInputData> calculated)
    {
        // The zones are copied into a constant-list builder with an initial capacity of 0 and then
        // moved into an immutable list for the multi-result form.
        var results = ConstantList.CreateBuilder<LpmInputData>(0);
        foreach (var calc in calculated)
        {
            results.Add(calc);
        }

        var resultForm = new LpmMultiResultsForm();
        resultForm.SetData(results.MoveToConstant(), _legendColorService);
        ShowModal(resultForm);
    }

    private void ShowModal(Window form)
    {
        // This cursor is nested inside the caller's wait cursor; it stays set while the dialog is
        // open and is released when ShowDialogOnOwner returns.
        using (_cursor.SetCursor(Cursors.Waiting))
        {
            form.ShowDialogOnOwner(_dialogStack);
        }
    }

    public string CommandName => "CW_CALC_LIGHT_PM";

    public string CommandText => WireCommonLocalizationDictionary.CPror.GetLocalizedString()
    ;

    /// <summary>
    /// The body is empty, so calling this method has no effect.
    /// </summary>
    public void CopyLightingParams(GlobalId[] objIds)
    {
    }
}
