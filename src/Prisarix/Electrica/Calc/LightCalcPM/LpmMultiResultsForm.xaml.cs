/*
 * Window that hosts the multi-zone results view. SetData forwards the zones and legend service to
 * the embedded control, then sets the localized title.
 */
using System;
using System.Windows;
using Prisarix.Collections.WriteProtected.Constant.List;
using Guard;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.Calc.LightCalcPM;

public sealed partial class LpmMultiResultsForm
{
    /// <summary>
    /// Throws InvalidOperationException if the named control is null, for example when it is read
    /// before InitializeComponent.
    /// </summary>
    private LpmMultiResults LpmMultiResultsControl => lpmMultiResults ?? throw new InvalidOperationException("lpmMultiResults is not initialized");

    public LpmMultiResultsForm()
    {
        InitializeComponent();
    }

    public void SetData(ConstantList<LpmInputData> zones, ILegendColorService legendColorService)
    {
        ThrowIf.Argument.IsStructNotInitialized(zones.IsValid, nameof(zones));
        LpmMultiResultsControl.SetData(zones, legendColorService);
        Title = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Расчёт_освещенности_каталоги_светильников_PM);
    }
}
