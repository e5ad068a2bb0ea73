/*
 * Describes a user-assigned load and turns it into an ElConsumerData for the power calculation.
 * The load is entered either by installed power or by a reference to technical equipment.
 * Properties marked UgoProperty hold the stored state, and the other grid properties are derived
 * from them. The equipment and the load group are not held here but looked up through an
 * IGxlSetter by RtmId and GxId on every access. GetConsumerData picks a builder by
 * LoadingAssignment; each builder returns null when a lookup fails, and IsRtmCalculation decides
 * where category and CosPhi come from.
 */
using System;
using System.Windows;
using Prisarix.Kit.Reflection;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Electrica.ElAppAddIn.GxSettings;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;
using static Prisarix.ObjectLib.ESN.Equipment.Consumer.PropertyVisible.PropertyVisible;
using static Prisarix.ObjectLib.ESN.Equipment.Fiders.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SP130;
using Prisarix.Utils;
using Prisarix.ObjectLib.ESN.Equipment.Consumer.PropertyVisible;
using Prisarix.ObjectLib.ESN.Equipment.Fiders.PropertyVisible;

namespace Prisarix.Electrica;

/// <summary>
///   Обертка над данными потребителя
/// </summary>
[UgoType(3062, Text = "ElConsumerDataWrp", Version = Version)]
public class ElConsumerDataWrp : IUserLoadingAssignment
{
    /// <summary>
    /// Resolved in the constructor and used by every group and equipment lookup below.
    /// </summary>
    private IGxlSetter _gxlSetter;
    /// <summary>
    /// Raw stored count; Count never reports it below 1.
    /// </summary>
    private int _count;
    /// <summary>
    /// Starts at 1, and the CosPhi setter resets it to 1 for out-of-range values.
    /// </summary>
    private double _cosPhi = 1;
    /// <summary>
    /// -1 marks an unset starting-current ratio; see the Kstart setter.
    /// </summary>
    private double _kStart = -1;

    /// <summary>
    ///   Версия сохраняемых данных
    /// </summary>
    public const int Version = 4;

    /// <summary>
    ///   Название потребителя
    /// </summary>
    [UgoProperty]
    [PropertyOrder(101)]
    [DynamicPropertyFilter(typeof(UserLoadingAssignmentByInstalledPower))]
    [Property(Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.Nominal)]
    public string Name { get; set; } = string.Empty;

    /// <summary>
    ///   Идентификатор типа нагрузки по ГХ
    /// </summary>
    [UgoProperty]
    public int GxId { get; set; } = 1;

    /// <summary>
    ///   Конструктор
    /// </summary>
    public ElConsumerDataWrp()
    {
        _gxlSetter = CwPlatform.ResolveNotNull<IGxlSetter>();
    }

    /// <summary>
    ///   Способ задания
    /// </summary>
    [UgoProperty(DefValue = 0)]
    public LoadingAssignment LoadingAssignment { get; set; }

    /// <summary>
    ///   Способ задания (для пользователя)
    /// </summary>
    [PropertyOrder(100)]
    [Property(Text = ElsLocalizationDictionary.AssignTyper, Category = PlatformLocalizationDictionary.Nominal)]
    public LoadingAssignment UserLoadingAssignment
    {
        // The grid edits the same stored LoadingAssignment; only LoadingAssignment itself carries
        // UgoProperty, with default 0.
        get => LoadingAssignment;
        set => LoadingAssignment = value;
    }

    /// <summary>
    ///   Мощность
    /// </summary>
    [UgoProperty]
    [PropertyOrder(102)]
    [DynamicPropertyFilter(typeof(UserLoadingAssignmentByInstalledPower))]
    [Property(Text = WireCommonLocalizationDictionary.ProjectPower, Category = PlatformLocalizationDictionary.Nominal)]
    public double Pnom { get; set; } = 0;

    /// <summary>
    ///   Количество потребителей
    /// </summary>
    [UgoProperty]
    [PropertyOrder(104)]
    [Property(Text = PlatformLocalizationDictionary.Count, Category = PlatformLocalizationDictionary.Nominal)]
    public int Count
    {
        get
        {
            // A stored 0 or -3 reads as 1, while the field keeps the raw value.
            if (_count < 1)
            {
                return 1;
            }

            return _count;
        }
        set => _count = value;
    }

    /// <summary>
    /// Cos Phi
    /// </summary>
    [UgoProperty]
    [PropertyOrder(105)]
    [DynamicPropertyFilter(typeof(UserLoadingAssignmentByInstalledPower))]
    [Property(Text = ElsLocalizationDictionary.CosFi, Category = PlatformLocalizationDictionary.Nominal)]
    public double CosPhi
    {
        get => _cosPhi;
        set
        {
            // The accepted range is 0.01 to 1 inclusive, and anything outside falls back to 1. For
            // example, 1.2 and 0.005 become 1, while 0.85 is kept.
            if (value > 1 || value < 0.01)
            {
                _cosPhi = 1;
            }
            else
            {
                _cosPhi = value;
            }
        }
    }

    /// <summary>
    ///   Фаза
    /// </summary>
    [UgoProperty]
    public ElPhaseEnum Phase { get; set; }

    /// <summary>
    ///   Фаза
    /// </summary>
    [PropertyOrder(106)]
    [Property(Text = WireCommonLocalizationDictionary.Phase, Category = PlatformLocalizationDictionary.Nominal)]
    public ElPhaseEnum PhaseProp
    {
        get
        {
            // Only in equipment mode does the reported phase depend on the equipment. Three-phase
            // equipment always reports ABC, and other equipment never does, so a stored ABC with a
            // PhaseCount other than THREE is shown as PhaseAB.
            if (UserLoadingAssignment == LoadingAssignment.ByTechnicalEquipment)
            {
                var te = TechEquipPrp;

                if (te == null)
                {
                    return Phase;
                }

                if (te.PhaseCount == PhaseCountEnum.THREE)
                {
                    return ElPhaseEnum.ABC;
                }

                if (Phase == ElPhaseEnum.ABC)
                {
                    return ElPhaseEnum.PhaseAB;
                }
            }

            return Phase;
        }
        // The setter writes Phase unchanged, so reading it back may differ from the value just
        // set.
        set => Phase = value;
    }

    /// <summary>
    ///   Коэффициент кратности пускового тока установки
    /// </summary>
    [UgoProperty]
    [PropertyOrder(107)]
    [DynamicPropertyFilter(typeof(UserLoadingAssignmentByInstalledPower))]
    [Property(Text = ElsLocalizationDictionary.KStart, Category = PlatformLocalizationDictionary.Nominal)]
    public double Kstart
    {
        get => _kStart;
        set
        {
            // Ratios below 1 are stored as the -1 sentinel; for example, 0.5 becomes -1 while 6 is
            // kept.
            if (value < 1)
            {
                _kStart = -1;
            }
            else
            {
                _kStart = value;
            }
        }
    }

    /// <summary>
    ///   Категория потребителя
    /// </summary>
    [UgoProperty]
    [PropertyOrder(105)]
    [DynamicPropertyFilter(typeof(UserLoadingAssignmentByInstalledPowerAndShowGxFalse))]
    [Property(Text = PlatformLocalizationDictionary.Category, Category = PlatformLocalizationDictionary.Nominal)]
    public LtObjCategory ObjCategory { get; set; }

    /// <summary>
    ///   Группа ГХ
    /// </summary>
    [PropertyOrder(108)]
    [DynamicPropertyFilter(typeof(UserLoadingAssignmentByInstalledPowerAndShowGxTrue))]
    [Property(Text = ElsLocalizationDictionary.GxKind, Category = PlatformLocalizationDictionary.Nominal, EditorType = typeof(GxEditor))]
    public GxlGroup GxlGroup
    {
        get
        {
            // In installed-power mode the group id comes from this wrapper, and in equipment mode
            // from the referenced equipment. Any other assignment value throws.
            switch (UserLoadingAssignment)
            {
                case LoadingAssignment.ByInstalledPower:
                    return _gxlSetter.FindGxlGroup(GxId) as GxlGroup;
                case LoadingAssignment.ByTechnicalEquipment:
                    {
                        var techEquip = TechEquipPrp;

                        if (techEquip is null)
                        {
                            // When no equipment is selected, there is no group either.
                            return null;
                        }

                        return _gxlSetter.FindGxlGroup(techEquip.GxId) as GxlGroup;
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        set
        {
            // Clearing the group in the grid is ignored, so GxId keeps its last value.
            if (value is null)
            {
                return;
            }

            // Only GxId changes, and the getter reads it only in installed-power mode. In
            // equipment mode the shown group still follows the equipment's GxId.
            GxId = value.Index;
        }
    }

    /// <summary>
    ///   ИД потребителя на котором лежит текущий объект
    /// </summary>
    [UgoProperty]
    public int RtmId { get; set; }

    /// <summary>
    ///   Ссылка на техническое оборудование
    /// </summary>
    [PropertyOrder(109)]
    [DynamicPropertyFilter(typeof(UserLoadingAssignmentByTechnicalEquipment))]
    [Property(Text = ElsLocalizationDictionary.TechEquip, Category = PlatformLocalizationDictionary.Nominal, EditorType = typeof(SelectObjectEditor<ElConsumerDataWrpTechEquipmentSelector>), ChildrenReadOnly = true, HasResetMenuItem = true)]
    public TechnicalEquip TechEquipPrp
    {
        // Resolved through the setter by RtmId on each read, so it reflects the current lookup. A
        // result that is not TechnicalEquip reads as null.
        get => _gxlSetter.FindTeGroup(RtmId) as TechnicalEquip;
        set
        {
            if (value is null)
            {
                // -1 is the no-equipment id, matching the container default.
                RtmId = -1;
                return;
            }

            // The equipment is kept only by its UnicId; the object itself is not held.
            RtmId = value.UnicId;
        }
    }

    /// <summary>
    ///   Выбора оборудования ТП
    /// </summary>
    public object SelectTechEquipPrp() => _gxlSetter.SelectTeDelegate(TechEquipPrp);

    /// <summary>
    ///   Возвращает данные потребителя
    /// </summary>
    public ElConsumerData GetConsumerData()
    {
        ElConsumerData res = null;

        // Callers get null when the required equipment or group cannot be found, and an exception
        // for an unknown assignment mode.
        switch (UserLoadingAssignment)
        {
            case LoadingAssignment.ByInstalledPower:
                res = InitConsumerDataByInstalledPower();
                break;
            case LoadingAssignment.ByTechnicalEquipment:
                res = InitConsumerDataByTechEquipment();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        return res;
    }

    private ElConsumerData InitConsumerDataByTechEquipment()
    {
        // Both lookups must succeed: without the equipment or without its group, no consumer is
        // built.
        var te = TechEquipPrp;

        if (te is null)
        {
            return null;
        }

        var gxl = GxlGroup;

        if (gxl is null)
        {
            return null;
        }

        // Phase goes through PhaseProp so the three-phase rules above apply; the other values are
        // copied from the equipment.
        var consumerData = new ElConsumerData(new ElConsumerDataContainer())
        {   //Заполнение полей общих для любых расчетов
            GxId = te.GxId,
            Phase = PhaseProp,
            TechEquip = te,
            RtmId = RtmId,
            Pnom = te.Pnom,
            CosPhi = te.CosPhi,
            Kpd = te.KPD,
            Kstart = te.StartCurrentCoef,
            Text = te.ToString(),
            Ki = te.Ki
        };

        // Outside RTM calculation, the group supplies the category and, when its UseCos is set,
        // replaces the equipment's CosPhi. In RTM calculation the category is fixed to Automatic.
        if (!_gxlSetter.IsRtmCalculation)
        {
            consumerData.ObjCategory = gxl.GxCategory;

            if (gxl.UseCos)
            {
                consumerData.CosPhi = gxl.CosPhi;
            }
        }
        else
        {
            consumerData.ObjCategory = ElObjCategory.Automatic;
        }

        // WorkMode is derived from the final category, so this step must come after the category
        // is set.
        consumerData.WorkMode = ElWorkModeConvertor.Convert(consumerData.ObjCategory);

        return consumerData;
    }

    private ElConsumerData InitConsumerDataByInstalledPower()
    {
        // In this mode the group lookup uses the wrapper's own GxId.
        var gxl = GxlGroup;

        if (gxl is null)
        {
            return null;
        }

        // Values are copied as stored: Kstart may be the -1 sentinel, and CosPhi is already within
        // 0.01 to 1 because of its setter.
        var consumerData = new ElConsumerData(new ElConsumerDataContainer())
        {   //Заполнение полей общих для любых расчетов
            Text = Name,
            Name = Name,
            Pnom = Pnom,
            CosPhi = CosPhi,
            Phase = Phase,
            Kstart = Kstart,
            GxId = GxId
        };

        if (!_gxlSetter.IsRtmCalculation)
        {
            consumerData.ObjCategory = gxl.GxCategory;

            if (gxl.UseCos)
            {
                consumerData.CosPhi = gxl.CosPhi;
            }
        }
        else
        {
            // In RTM calculation the user category maps NormalWork to Main and
            // EmergencyOrProtected to AuTech; any other value throws.
            switch (ObjCategory)
            {
                case LtObjCategory.NormalWork:
                    consumerData.ObjCategory = ElObjCategory.Main;
                    break;
                case LtObjCategory.EmergencyOrProtected:
                    consumerData.ObjCategory = ElObjCategory.AuTech;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        // IsSupply is set only for installed-power consumers, not by the equipment builder.
        consumerData.IsSupply = true;
        consumerData.WorkMode = ElWorkModeConvertor.Convert(consumerData.ObjCategory);

        return consumerData;
    }

    /// <summary>
    ///   Возвращает текст для визуализации типа потребителя
    /// </summary>
    /// <returns>Текст для визуализации типа потребителя</returns>
    public override string ToString()
    {
        string desc = string.Empty;

        // Installed-power mode shows Name; equipment mode shows the equipment's Label, or empty
        // text when none is referenced.
        switch (UserLoadingAssignment)
        {
            case LoadingAssignment.ByInstalledPower:
                desc = Name;
                break;
            case LoadingAssignment.ByTechnicalEquipment:
                desc = TechEquipPrp?.Label ?? string.Empty;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        // The description is passed as the single argument of the localized Wattmeter format
        // string.
        return string.Format(ElsLocalizationDictionary.Wattmeter.GetLocalizedString(), desc);
    }
}
