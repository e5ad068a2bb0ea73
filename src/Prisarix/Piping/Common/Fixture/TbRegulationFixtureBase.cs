/*
 * Holds the regulation settings that Valve, VerticalWaterCouge and VibrationCompensator inherit:
 * resistance factor, open or closed state, adjustment flag, pressure loss, Kv and a note. The
 * resistance factor gives way to a positive local resistance coefficient. Negative pressure loss
 * or Kv values are dropped. SetDataToFixtureElementModel passes these settings and AutoSelect to
 * the fixture's element model.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Equipment;
using static Prisarix.Piping.Common.Equipment.PropertyReadOnly.PropertyReadOnly;
using static Prisarix.Piping.Common.Equipment.PropertyVisible.PropertyVisible;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjects;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.PipingDB.Localization;
using Prisarix.WS;
using Prisarix.WS.DbObjects;
using Prisarix.Piping.Common.Equipment.PropertyReadOnly;

namespace Prisarix.Piping.Common.Fixture;

///<summary>
///    Базовый класс для запорной арматуры
///</summary>
public abstract class TbRegulationFixtureBase : TbFixtureBase, IPressureRegulationFixture, IPropertyGridImageProvider, ITbFixture
{
    #region  Fields

    /// <summary>
    /// Backing values for ResistenceFactor, PressureLoss and Kv. _resistenceFactor is read only
    /// when the local resistance coefficient is not positive.
    /// </summary>
    private double _resistenceFactor;
    private double _pressureLoss;
    private double _kv;

    /// <summary>
    /// Valve, VerticalWaterCouge and VibrationCompensator each declare their own Version of 14 for
    /// their UgoType attributes.
    /// </summary>
    public const int Version = 14;

    /// <summary> Подбирать диаметр </summary>
    [Acad.UgoProperty]
    [Reflection.Property(Category = PlatformLocalizationDictionary.ОбщиеПараметры, Text = PipingCommonLocalizationDictionary.ПодбиратьДиаметр)]
    [Reflection.PropertyOrder(300)]
    public bool AutoSelect { get; set; } = true;

    #endregion

    #region Constructors

    protected TbRegulationFixtureBase([NotNull] IAcadNet net) : base(net)
    {
    }

    #endregion

    #region  Properties

    /// <summary> Коэффициент сопротивления </summary>
    [Reflection.Property(Category = PlatformLocalizationDictionary.ОбщиеПараметры, Text = PipingDBLocalizationDictionary.КоэффициентСопротивленияАрматуры, Application = new[] { ApplicationTypeEnum.Panel })]
    [Acad.UgoProperty]
    [Reflection.PropertyOrder(301)]
    [DynamicPropertyReadOnly(typeof(FixtureIsResistenceFactorReadonly))]
    public double ResistenceFactor
    {
        // A positive LocalResistanceCoefficient replaces the stored value: with a coefficient of
        // 2.5 and a stored 1.0 the getter returns 2.5, and with a coefficient of 0 it returns 1.0.
        // The setter always stores, so an edit made while the coefficient is positive shows only
        // once the coefficient drops to zero or below.
        get => IsResistenceFactorReadonly ? LocalResistanceCoefficient : _resistenceFactor;
        set => _resistenceFactor = value;
    }

    /// <summary>
    /// A zero or negative coefficient counts as absent.
    /// </summary>
    public bool IsResistenceFactorReadonly => LocalResistanceCoefficient > 0;

    ///<Summary> Признак закрытия </Summary>
    [Acad.UgoProperty]
    public bool IsClosed { get; set; }

    /// <summary>Положение задвижки (открыта или закрыта) </summary>
    [Reflection.Property(Category = PlatformLocalizationDictionary.ОбщиеПараметры, Text = PipingCommonLocalizationDictionary.ПоложениеЗадвижки)]
    [Reflection.PropertyOrder(302)]
    [DynamicPropertyFilter(typeof(SumpFilter))]
    public FixtureState State
    {
        // State is derived entirely from IsClosed. Any value other than Closed sets IsClosed to
        // false.
        get => IsClosed ? FixtureState.Closed : FixtureState.Opened;
        set
        {
            if (value == FixtureState.Closed)
            {
                IsClosed = true;
            }
            else
            {
                IsClosed = false;
            }
        }
    }

    ///<Summary> Признак наличия регулировки (доступности свойств) </Summary>
    [Acad.UgoProperty]
    [Reflection.Property(Category = PlatformLocalizationDictionary.ОбщиеПараметры, Text = PipingCommonLocalizationDictionary.НаличиеРегулировки, Application = new[] { ApplicationTypeEnum.Kit })]
    [Reflection.PropertyOrder(310)]
    [DynamicPropertyFilter(typeof(ResistanceTypeIsVariable))]
    public bool IsEnable { get; set; }

    ///<Summary> Потеря напора </Summary>
    [Acad.UgoProperty]
    [Reflection.Property(Category = PlatformLocalizationDictionary.ОбщиеПараметры, Text = PipingCommonLocalizationDictionary.РегулировочноеСопротивление, Application = new[] { ApplicationTypeEnum.Kit }, ReadOnly = true)]
    [Reflection.PropertyOrder(320)]
    [DynamicPropertyFilter(typeof(ResistanceTypeIsVariableAndIsEnable))]
    public double PressureLoss
    {
        get => _pressureLoss;
        set
        {
            // Negative values are ignored without error and the previous value is kept, so setting
            // -3 over 5 leaves 5. Zero is accepted.
            if (value < 0)
            {
                return;
            }

            _pressureLoss = value;
        }
    }

    ///<Summary> Kv </Summary>
    [Acad.UgoProperty]
    [Reflection.Property(Category = PlatformLocalizationDictionary.ОбщиеПараметры, Text = PipingCommonLocalizationDictionary.ХарактеристикаПропускнойСпособностиКлапана_Kv, Application = new[] { ApplicationTypeEnum.Kit }, ReadOnly = true)]
    [Reflection.PropertyOrder(325)]
    [DynamicPropertyFilter(typeof(ResistanceTypeIsVariableAndIsEnable))]
    public double Kv
    {
        get => _kv;
        set
        {
            // Same rule as PressureLoss: a negative Kv is dropped silently.
            if (value < 0)
            {
                return;
            }

            _kv = value;
        }
    }

    ///<Summary> Примечание регулировки </Summary>
    [Acad.UgoProperty]
    [Reflection.Property(Category = PlatformLocalizationDictionary.ОбщиеПараметры, Text = PipingCommonLocalizationDictionary.ПримечаниеРегулировки, Application = new[] { ApplicationTypeEnum.Kit })]
    [Reflection.PropertyOrder(330)]
    [DynamicPropertyFilter(typeof(ResistanceTypeIsVariableAndIsEnable))]
    public string? PressureRegulationComment { get; set; }

    #endregion

    #region  Public member methods

    /// <summary>Изображение для TBPropertyGrid</summary>
    public IImageSource? PropertyGridImage => Db?.PressureRegulationDiagramm?.Image;

    #endregion

    #region  Helper member methods

    /// <summary>
    /// Passes this fixture's regulation settings to the element model through CopyRegulationParams,
    /// then sets AutoSelect on it separately.
    /// </summary>
    protected override void SetDataToFixtureElementModel(TbFixtureElementModel elementModel)
    {
        elementModel.CopyRegulationParams(this);
        elementModel.AutoSelect = AutoSelect;
    }

    /// <summary>
    /// Maps the runtime type of Db to its fixture enum and then to that enum's type name. A null Db
    /// passes a null type into the lookup.
    /// </summary>
    public virtual string? MarkVariantId => TbFixtures.GetTypeNameByEnum(TbFixtures.GetEnumByType(Db?.GetType()));

    #endregion
}
