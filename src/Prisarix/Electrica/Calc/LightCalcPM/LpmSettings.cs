/*
 * Exposes the point-method display and calculation options of one ILpmCalcData to a property grid.
 * Every value is read and written straight through to that object, not kept here. Only changes to
 * Interpolate and IsolineDrawMode raise DisplaySettingsChanged; the other setters update the data
 * silently. The fill-transparency and reflection options show only where the data supports them,
 * through dynamic property filters bound to SupportsFillTransparency and IsRoomContour. The
 * dot-field base class takes its point limit from MaxPnt.
 */
using System;
using System.ComponentModel;
using JetBrains.Annotations;
using Prisarix.CAE.DotFields;
using Prisarix.Electrica.Calc.LightCalcPM.Isolines;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.ESN.LumRoomData.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Reflection;

namespace Prisarix.Electrica.Calc.LightCalcPM;

public sealed class LpmSettings : DotFieldSettings, BrineRiaRoomContourProvider, IFillTransparencySupportProvider
{
    private ILpmCalcData LpmCalcData { get; }

    public LpmSettings(ILpmCalcData lpmCalcData)
    {
        // Null is rejected here because every property reads through this object.
        Guard.ThrowIf.Argument.IsNull(lpmCalcData);

        LpmCalcData = lpmCalcData;
    }

    public event EventHandler? DisplaySettingsChanged;

    private void OnDisplaySettingsChanged(EventArgs e)
    {
        DisplaySettingsChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Hidden flag for the filter on CalculateReflectionProp; true only when the data is itself a
    /// room-contour provider that reports IsRoomContour as true.
    /// </summary>
    [PropertyAttribute(Visible = false)]
    public bool IsRoomContour => LpmCalcData is BrineRiaRoomContourProvider { IsRoomContour: true };

    /// <summary>
    /// Hidden flag for the FillTransparency filter; true only for ScsLumRoomData.
    /// </summary>
    [PropertyAttribute(Visible = false)]
    public bool SupportsFillTransparency => LpmCalcData is ScsLumRoomData;

    [Property(Text = WireCommonLocalizationDictionary.Интерполировать, Category = WireCommonLocalizationDictionary.ГЕОМЕТРИЯ)]
    public bool Interpolate
    {
        get => LpmCalcData.LpmInterpolate;
        set
        {
            // The value is stored before the event fires, so handlers read the new setting.
            LpmCalcData.LpmInterpolate = value;
            OnDisplaySettingsChanged(EventArgs.Empty);
        }
    }

    [Property(Text = PlatformLocalizationDictionary.Тип, Category = WireCommonLocalizationDictionary.ГЕОМЕТРИЯ)]
    public IsolineDrawMode IsolineDrawMode
    {
        get => LpmCalcData.LpmIsolineDrawMode;
        set
        {
            LpmCalcData.LpmIsolineDrawMode = value;
            OnDisplaySettingsChanged(EventArgs.Empty);
        }
    }

    [Property(Text = WireCommonLocalizationDictionary.ИЗОЛИНИИ_В_СЧЕТНОЙ_ПРОСТОРЕ, Category = WireCommonLocalizationDictionary.ГЕОМЕТРИЯ)]
    [PropertyOrder(495)]
    [DynamicPropertyFilter(typeof(PropertyVisible.SupportsFillTransparency))]
    public double FillTransparency
    {
        //Свойство работает только для SCS помещений
        get => LpmCalcData is ScsLumRoomData{ LpmFillTransparency: var ft } ? ft : 65;
        set
        {
            // For any other data type the assigned value is dropped, and the getter keeps
            // returning 65.
            if (LpmCalcData is ScsLumRoomData calcData)
            {
                // Values pass through IsolineFillTransparency.Clamp before storage, so the value
                // read back can differ from the one set.
                calcData.LpmFillTransparency = IsolineFillTransparency.Clamp(value);
            }
        }
    }

    [Property(Text = WireCommonLocalizationDictionary.ВЫЧИСЛИТЬ_ПРП, Category = WireCommonLocalizationDictionary.ГЕОМЕТРИЯ)]
    [PropertyOrder(420)]
    [DynamicPropertyFilter(typeof(PropertyVisible.IsRoomContour))]
    public bool CalculateReflectionProp
    {
        // Changing this raises no DisplaySettingsChanged.
        get => LpmCalcData.LpmCalculateReflectionsPrp;
        set => LpmCalcData.LpmCalculateReflectionsPrp = value;
    }

    [Property(Text = WireCommonLocalizationDictionary.МАКСИМАЛЬНОЕ_КОЛИЧЕСТВО_ТОЧЕК_В_МОЗАИКЕ, Category = WireCommonLocalizationDictionary.РАСЧЕТ)]
    [PropertyOrder(410)]
    public int MaxPnt
    {
        get => LpmCalcData.LpmDotFieldMaxPnts;
        set => LpmCalcData.LpmDotFieldMaxPnts = value;
    }

    /// <summary>
    /// Hands the user's limit to the base dot-field logic unchanged.
    /// </summary>
    public override int GetMaxDotFieldPoints()
    {
        return MaxPnt;
    }

    protected override double GetMinStep()
    {
        return 0;
    }
}
