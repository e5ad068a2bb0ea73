/*
 * Exposes a room's lighting calculation settings to a property grid. It reads and writes them
 * straight through to the wrapped ScsLumRoomData, which holds all the state. Setters for the
 * isoline settings, the interpolation flag and the draw mode raise IsolinesChanged after storing
 * the value, so subscribers can redraw isolines. The contour, reflection and point-limit setters
 * only store the value. The dot field base class takes its point limit from MaxPnt and gets a
 * minimum step of zero.
 */
using System;
using JetBrains.Annotations;
using Prisarix.CAE.DotFields;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.ESN.LumRoomData.Illumination;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.Electrica;

public sealed class LpmSettings : DotFieldSettings, BrineRiaRoomContourProvider
{
    #region [Свойства]
    /// <summary>
    /// Every property below reads and writes this object; nothing is cached here.
    /// </summary>
    private ScsLumRoomData LumRoomData { get; }

    public LpmSettings([NotNull] ScsLumRoomData lumRoomData)
    {
        Guard.ThrowIf.Argument.IsNull(lumRoomData, nameof(lumRoomData));
        LumRoomData = lumRoomData;
    }
    #endregion

    #region [События]
    /// <summary>
    /// Raised after any setter that changes the drawn isolines; never raised by
    /// DrawIsolinesToContour, CalculateReflectionProp or MaxPnt.
    /// </summary>
    public event EventHandler? IsolinesChanged;

    public void OnIsolinesChanged(EventArgs e)
    {
        IsolinesChanged?.Invoke(this, e);
    }
    #endregion

    #region [Логика]
    [PropertyAttribute(Visible = false)]
    public bool IsRoomContour => LumRoomData.IsRoomContour;

    public IlluminationRootItem IsolinesSettings
    {
        get => LumRoomData.LpmIsoLines;
        set
        {
            // The value is stored before the event fires, so handlers already see the new setting.
            LumRoomData.LpmIsoLines = value;
            OnIsolinesChanged(EventArgs.Empty);
        }
    }

    [PropertyAttribute(Text = WireCommonLocalizationDictionary.LpmSmoothedArea, Category = WireCommonLocalizationDictionary.GroupLighting)]
    public bool Interpolate
    {
        get => LumRoomData.LpmInterpolate;
        set
        {
            LumRoomData.LpmInterpolate = value;
            OnIsolinesChanged(EventArgs.Empty);
        }
    }

    [PropertyAttribute(Text = PlatformLocalizationDictionary.Mode, Category = WireCommonLocalizationDictionary.GroupLighting)]
    public IsolineDrawMode IsolineDrawMode
    {
        get => LumRoomData.LpmIsolineDrawMode;
        set
        {
            LumRoomData.LpmIsolineDrawMode = value;
            OnIsolinesChanged(EventArgs.Empty);
        }
    }

    [PropertyAttribute(Text = WireCommonLocalizationDictionary.LpmIsolinesToContour, Category = WireCommonLocalizationDictionary.GroupLighting)]
    [PropertyOrder(490)]
    public bool DrawIsolinesToContour
    {
        // Stores without raising IsolinesChanged, so a change here alone does not notify
        // subscribers.
        get => LumRoomData.LpmDrawIsolinesToContour;
        set => LumRoomData.LpmDrawIsolinesToContour = value;
    }

    [PropertyAttribute(Text = WireCommonLocalizationDictionary.LpmReflectionRecalc, Category = WireCommonLocalizationDictionary.GroupLighting)]
    [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.ESN.LumRoomData.PropertyVisible.PropertyVisible.IsRoomContour))]
    [PropertyOrder(420)]
    public bool CalculateReflectionProp
    {
        get => LumRoomData.LpmCalculateReflectionsPrp;
        set => LumRoomData.LpmCalculateReflectionsPrp = value;
    }

    [PropertyAttribute(Text = WireCommonLocalizationDictionary.LpmMaxPnt, Category = WireCommonLocalizationDictionary.GroupCalcRect)]
    [PropertyOrder(410)]
    public int MaxPnt
    {
        get => LumRoomData.LpmDotFieldMaxPnts;
        set => LumRoomData.LpmDotFieldMaxPnts = value;
    }

    /// <summary>
    /// Whatever MaxPnt holds becomes the dot field point limit, with no range check here.
    /// </summary>
    public override int GetMaxDotFieldPoints()
    {
        return MaxPnt;
    }

    /// <summary>
    /// A constant zero minimum step, independent of the room data.
    /// </summary>
    protected override double GetMinStep()
    {
        return 0;
    }
    #endregion
}
