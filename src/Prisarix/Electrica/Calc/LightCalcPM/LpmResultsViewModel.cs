/*
 * Drives the point-method results panel. It holds one LpmInputData and exposes commands to
 * recalculate it or to draw it into the drawing as a dot field, isolines or filled isolines. It
 * raises DataChanged after a recalculation. The drawing, isoline and progress services are
 * resolved from the platform container once, at construction. SetData must come first, because
 * InputData starts as null and Text and every command body dereference it. Each draw command
 * removes the objects it placed in the area before placing new ones.
 */
using System;
using System.Windows.Input;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.DotFields;
using Prisarix.Electrica.Calc.LightCalcPM.Isolines;
using Prisarix.Platform.UI.Commands;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Electrica.Calc.LightCalcPM;

public sealed class LpmResultsViewModel
{
    /// <summary>
    /// Declared non-null but stays null until SetData; the commands test it for null so they stay
    /// disabled until then.
    /// </summary>
    public LpmInputData InputData { get; private set; } = null!;

    public ICommand RecalculateCommand { get; }
    public ICommand DrawDotFieldCommand { get; }
    public ICommand DrawIsolinesCommand { get; }
    public ICommand DrawFilledIsolinesCommand { get; }

    public string Text => string.Format(
        Localization.ElectricaCalcLocalizationDictionary.РезультатыРасчетаТочечнымМетодом__0__.GetLocalizedString(),
        InputData.LpmArea.LpmAreaDescription);

    public event EventHandler? DataChanged;

    private readonly IDrawGridFieldService _drawGridFieldService;
    private readonly IIsolineComplexCreator _isolineComplexCreator;
    private readonly IFilledIsolinesComplexCreator _filledIsolinesComplexCreator;
    private readonly ILpmProgressCalculation _progressCalculation;

    public LpmResultsViewModel()
    {
        _isolineComplexCreator = CwPlatform.ResolveNotNull<IIsolineComplexCreator>();
        _filledIsolinesComplexCreator = CwPlatform.ResolveNotNull<IFilledIsolinesComplexCreator>();
        _drawGridFieldService = CwPlatform.ResolveNotNull<IDrawGridFieldService>();
        _progressCalculation = CwPlatform.ResolveNotNull<ILpmProgressCalculation>();

        // All four commands share the same can-execute rule, so none of them runs before SetData
        // has supplied data.
        RecalculateCommand = new RelayCommand(_ => Recalculate(), _ => InputData is not null);
        DrawDotFieldCommand = new RelayCommand(_ => DrawDotField(), _ => InputData is not null);
        DrawIsolinesCommand = new RelayCommand(_ => DrawIsolines(), _ => InputData is not null);
        DrawFilledIsolinesCommand = new RelayCommand(_ => DrawFilledIsolines(), _ => InputData is not null);
    }
    
    /// <summary>
    /// Stores the data and persists it at once, so the area holds the current results as soon as
    /// the panel receives them.
    /// </summary>
    public void SetData(LpmInputData data)
    {
        InputData = data;
        SaveData();
    }

    /// <summary>
    /// The results are written before the area itself is saved.
    /// </summary>
    internal void SaveData()
    {
        InputData.SaveResults();
        InputData.Area.Save();
    }

    private void Recalculate()
    {
        // Rectangles are recomputed first so the progress calculation works on the current
        // geometry; the data is passed as a one-element array, and DataChanged fires only after
        // Run returns.
        InputData.CalculateRects();
        _progressCalculation.Run(new[] { InputData });

        DataChanged?.Invoke(this, EventArgs.Empty);
    }

    private void DrawDotField()
    {
        // Old dot fields are removed first, so drawing again replaces the grid instead of stacking
        // a second one on it.
        _drawGridFieldService.RemoveDotFieldsFromArea<ElDotField>(InputData.Area);
        //создаем мозаику точек
        _drawGridFieldService.DrawGrid<ElDotField>(InputData, null);
    }

    private void DrawIsolines()
    {
        // Isolines are recomputed from the active data before anything is drawn. Then the old
        // isoline complexes go, and new ones are built from contours converted against this input.
        InputData.ActiveData.CalculateIsolines();
        _isolineComplexCreator.RemoveIsolinesFromArea(InputData);
        //Создаем комплексы изолиний
        _isolineComplexCreator.CreateIsolines(InputData, InputData.ActiveData.Isolines.ToContours(InputData));
    }

    /// <summary>
    /// One contour set feeds both the fills and the outlines, so they match. The old isolines of
    /// both kinds and their fills are removed first.
    /// </summary>
    private void DrawFilledIsolines()
    {
        // Same order as DrawIsolines: compute, remove, then build.
        InputData.ActiveData.CalculateIsolines();
        _isolineComplexCreator.RemoveIsolinesFromArea(InputData);

        // Converted once so both creators get identical loops; fills are created before the
        // outline complexes.
        var contours = InputData.ActiveData.Isolines.ToContours(InputData);
        //Создаем закрашенные изолинии
        _filledIsolinesComplexCreator.CreateIsolineFills(InputData, contours);
        //Создаем комплексы изолиний
        _isolineComplexCreator.CreateIsolines(InputData, contours);
    }
}
