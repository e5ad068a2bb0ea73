/*
 * Window that hosts one results view: SetData hands the zone and legend service to it and takes
 * the title from its text, and the view property throws InvalidOperationException if the named
 * element was not created.
 */
using System;
using System.Windows;
using JetBrains.Annotations;
using Prisarix.ObjectLib.ESN.LumRoomData;

namespace Prisarix.Electrica.Calc.LightCalcPM;

/// <summary>
/// Window for showing the results of PM-estimation for one zone
/// </summary>
[UsedImplicitly]
public sealed partial class LpmResultsForm
{
    private LpmResults LpmResults =>
        lpmResults ?? throw new InvalidOperationException($"{nameof(lpmResults)} is not initialized");
    
    public LpmResultsForm()
    {
        InitializeComponent();
    }

    public void SetData(LpmInputData data, ILegendColorService legendColorService)
    {
        LpmResults.SetData(data, legendColorService);
        Title = LpmResults.Text;
    }
}
