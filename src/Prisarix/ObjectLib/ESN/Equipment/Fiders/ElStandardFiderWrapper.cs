/*
 * Exposes an ElFider to a property grid as main and calculation parameters. The attributes set
 * each entry's order, category, localized caption, editor and visibility filter. Editable
 * properties assign the value to the fider and then call its SaveMe, so every grid edit is
 * persisted at once. Read-only properties pass the fider's current values through. Save forwards
 * the whole-object save to the fider.
 */
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Acad.UgoEditor;
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Fiders.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Design;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using ELSLD = Prisarix.ObjectLib.ESN.Db.Localization.ElsLocalizationDictionary;
using PLD = Prisarix.PlatformLocalizationDictionary;
using WCLD = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary;

namespace Prisarix.ObjectLib.ESN.Equipment.Fiders;

/// <summary>
/// The wrapper keeps no copy of the fider's data, so each getter reads the fider live and reflects
/// changes made elsewhere.
/// </summary>
internal sealed class ElStandardFiderWrapper : IFiderTypeProvider, IElStandartFiderWrapper, ISaveObject
{
    private readonly ElFider _fider;

    public ElStandardFiderWrapper(ElFider fider)
    {
        // After this check _fider is never null, which lets every member dereference it without
        // further checks.
        Guard.ThrowIf.Argument.IsNull(fider);
        _fider = fider;
    }

    #region Основные параметры

    [PropertyOrder(110),
     Property(Text = WCLD.ТипФидера, Category = PLD.Основные
     )]
    public FiderTypeEnum FiderType
    {
        get => _fider.FiderType;
        // The value is assigned before SaveMe so the saved state already contains it; the same
        // assign-then-save pattern repeats in each setter below.
        set
        {
            _fider.FiderType = value;
            _fider.SaveMe();
        }
    }

    /// <summary>
    /// Whether this entry appears is decided each time the grid is shown by the
    /// FiderTypeIsOutputFider filter type, so editing FiderType can add or remove it.
    /// </summary>
    [PropertyOrder(115),
     DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.FiderTypeIsOutputFider)),
     Property(Text = ELSLD.BDistrType, Category = PLD.Основные
     )]
    public BoardDistributionType BoardDistributionType
    {
        get => _fider.BoardDistributionType;
        set
        {
            _fider.BoardDistributionType = value;
            _fider.SaveMe();
        }
    }

    [PropertyOrder(123),
     Property(Text = WCLD.CfTypeOfGrounding, Category = PLD.Основные
     )]
    public EarthingModeEnum EarthingMode
    {
        get => _fider.EarthingMode;
        set
        {
            _fider.EarthingMode = value;
            _fider.SaveMe();
        }
    }

    /// <summary>
    /// PhaseValValuesConverter handles how PhaseVal is converted to and from what the grid
    /// displays, instead of the default enum conversion.
    /// </summary>
    [PropertyOrder(125),
     Property(Text = WCLD.CfPhaseValName, Category = PLD.Основные
     ),
     TypeConverter(typeof(PhaseValValuesConverter))
    ]
    public ElPhaseEnum PhaseVal
    {
        get => _fider.PhaseVal;
        set
        {
            _fider.PhaseVal = value;
            _fider.SaveMe();
        }
    }

    /// <summary>
    /// There is no setter and ReadOnly is true, so the phase count can be viewed here but never
    /// changed or saved through the wrapper.
    /// </summary>
    [PropertyOrder(190),
     Property(Text = WCLD.CfPhaseCount, Category = PLD.Основные, ReadOnly = true
     )]
    public PhaseCountEnum PhaseCount => _fider.PhaseCount;

    #endregion

    #region Расчет

    /// <summary>
    /// Read-only: the fider's filling is shown but cannot be set from this wrapper.
    /// </summary>
    [PropertyOrder(300),
     Property(Text = ELSLD.CfGrCalc, Category = ELSLD.CfGrCalc
     )]
    public ElFiderFillingEnum FiderFillingDwgPrp => _fider.FiderFilling;

    /// <summary>
    /// The grid sorts by PropertyOrder, not by declaration: 300 filling, 301 automat, 302 knife
    /// switch, 303 fuse, 304 starter, 306 Uzo, 307 frequency transformer. The knife switch
    /// therefore appears above the fuse. The wrapper has no setter, so the grid cannot replace the
    /// device object; UgoPropertyObjectNotFilteredEditor is used as its editor.
    /// </summary>
    [PropertyOrder(301),
     DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsSafeAutomatDwgProp)),
     Property(Text = ELSLD.SafeAuto, Category = ELSLD.CfGrCalc
         , EditorType = typeof(UgoPropertyObjectNotFilteredEditor)
     )]
    public ElAutomat SafeAutomat => _fider.SafeAutomat;

    /// <summary>
    /// Visible is false and ReadOnly is true, so this flag exists in the property metadata but is
    /// never shown or edited. It mirrors the fider's IsSafeAutomat, and the other hidden Is…DwgProp
    /// flags below follow the same pattern.
    /// </summary>
    [Property(Text = ELSLD.CfIsSafeAutoProp, Category = ELSLD.CfGrCalc, Visible = false, ReadOnly = true)]
    public bool IsSafeAutomatDwgProp => _fider.IsSafeAutomat;

    [PropertyOrder(303),
     DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsSafeFuseDwgProp)),
     Property(Text = ELSLD.SafeFuse, Category = ELSLD.CfGrCalc
         , EditorType = typeof(UgoPropertyObjectNotFilteredEditor)
     )]
    public ElSafeDevice SafeFuse => _fider.SafeFuse;

    [Property(Text = ELSLD.CfIsSafeFuseProp, Category = ELSLD.CfGrCalc, Visible = false, ReadOnly = true)]
    public bool IsSafeFuseDwgProp => _fider.IsSafeFuse;

    [PropertyOrder(302),
     DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsKnifeSwitchDwgProp)),
     Property(Text = ELSLD.KnifeSwitch, Category = ELSLD.CfGrCalc
         , EditorType = typeof(UgoPropertyObjectNotFilteredEditor)
     )]
    public ElKnifeSwitch KnifeSwitch => _fider.KnifeSwitch;

    [Property(Text = ELSLD.CfIsKsProp, Category = ELSLD.CfGrCalc, Visible = false, ReadOnly = true)]
    public bool IsKnifeSwitchDwgProp => _fider.IsKnifeSwitch;

    [PropertyOrder(304),
     DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsStarterDwgProp)),
     Property(Text = ELSLD.StarterProp, Category = ELSLD.CfGrCalc
         , EditorType = typeof(UgoPropertyObjectNotFilteredEditor)
     )]
    public ElStarter Starter => _fider.Starter;

    [Property(Text = ELSLD.CfIsStarterProp, Category = ELSLD.CfGrCalc, Visible = false, ReadOnly = true)]
    public bool IsStarterDwgProp => _fider.IsStarter;

    [PropertyOrder(306),
     DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsUzoDwgProp)),
     Property(Text = ELSLD.Uzo, Category = ELSLD.CfGrCalc
         , EditorType = typeof(UgoPropertyObjectNotFilteredEditor)
     )]
    public ElUzo Uzo => _fider.Uzo;

    [Property(Text = ELSLD.CfIsStarterProp, Category = ELSLD.CfGrCalc, Visible = false, ReadOnly = true)]
    public bool IsUzoDwgProp => _fider.IsUzo;

    [PropertyOrder(307),
     DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsFrequenceTransformerDwgProp)),
     Property(Text = ELSLD.FrequenceTransformer, Category = ELSLD.CfGrCalc
         , EditorType = typeof(UgoPropertyObjectNotFilteredEditor)
     )]
    public ElFrequenceTransformer FrequenceTransformer => _fider.FrequenceTransformer;

    [Property(Text = ELSLD.CfIsStarterProp, Category = ELSLD.CfGrCalc, Visible = false, ReadOnly = true)]
    public bool IsFrequenceTransformerDwgProp => _fider.IsFrequenceTransformer;

    #endregion

    /// <summary>
    /// The ISaveObject entry point. It calls the fider's Save, whereas the setters above call
    /// SaveMe.
    /// </summary>
    public void Save() => _fider.Save();
}
