/*
 * Holds the electrical data of one consumer on top of an ElConsumerDataContainer, forwarding most
 * properties straight to the container and resolving the load group through an IGxlSetter. Its
 * main job is to answer whether the consumer is left out of a power calculation for a given mode
 * and season. The static UseInCalc methods return a localized reason text, or empty text when the
 * object takes part. The private cached properties turn a non-empty reason into true and keep it,
 * and GetIsNotUseInCalculation combines those flags with the reserve, input-to-building and season
 * checks.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.CAE.Project;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.WireCommon.CaeFider;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SP130;
using Prisarix.Utils;

namespace Prisarix.Electrica;

/// <summary>
///   Данные потребителя
/// </summary>
public sealed class ElConsumerData : ConsumerData<ElConsumerDataContainer>
{
    /// <summary>
    /// Cache for GxlGroup. It is filled on the first successful lookup and is not refreshed when
    /// GxId changes later. If FindGxlGroup returns null or an object that is not a GxlGroup, the
    /// cache stays null and the lookup repeats on every read.
    /// </summary>
    private GxlGroup _gxlGroup;
    private readonly IGxlSetter _gxlSetter;
    /// <summary>
    /// Tri-state caches: null means not yet computed. The first read of each private IsNotActive
    /// property decides the value, and later reads return it even if TechEquip, ObjCategory or the
    /// consumer object change afterwards.
    /// </summary>
    private bool? _isNotActiveInNormalState;
    private bool? _isNotActiveInTechEmergencyState;

    /// <inheritdoc />
    public ElConsumerData() : this(new ElConsumerDataContainer()) { }

    /// <inheritdoc />
    public ElConsumerData(ElConsumerDataContainer data) : this(CwPlatform.ResolveNotNull<IGxlSetter>(), data) { }

    /// <inheritdoc />
    public ElConsumerData(IGxlSetter gxlSetter, ElConsumerDataContainer data) : base(data)
    {
        Guard.ThrowIf.Argument.IsNull(data, nameof(data));
        Guard.ThrowIf.Argument.IsNull(gxlSetter, nameof(gxlSetter));
        _gxlSetter = gxlSetter;
    }

    /// <inheritdoc />
    public int GxId
    {
        // GxId and the other forwarding properties keep no state of their own; every read and
        // write goes to Data.
        get => Data.GxId;
        set => Data.GxId = value;
    }

    /// <inheritdoc />
    public GxlGroup GxlGroup => _gxlGroup ?? (_gxlGroup = _gxlSetter.FindGxlGroup(GxId) as GxlGroup);

    /// <inheritdoc />
    public int RtmId
    {
        get => Data.RtmId;
        set => Data.RtmId = value;
    }

    /// <inheritdoc />
    public TechnicalEquip TechEquip
    {
        get => Data.TechEquip;
        set => Data.TechEquip = value;
    }

    /// <inheritdoc />
    [PropertyOrder(105)]
    [Property(Text = PlatformLocalizationDictionary.Category, Category = PlatformLocalizationDictionary.Nominal, ReadOnly = true)]
    public ElObjCategory ObjCategory
    {
        get => Data.ObjCategory;
        set => Data.ObjCategory = value;
    }

    /// <inheritdoc />
    public ElWorkMode WorkMode
    {
        get => Data.WorkMode;
        set => Data.WorkMode = value;
    }

    /// <inheritdoc />
    public override IEnumerable<Enum> Images => new List<Enum> { ElectricaImages.EmptyConsumerEquipment };

    /// <inheritdoc />
    public bool IsNotUseOnInputToBuilding { get; set; }

    private bool IsNotActiveInNormalState
    {
        get
        {
            // Decision order matters: the equipment-based rules win over the category. A consumer
            // with TechEquip set is therefore never excluded here just because of a reserved
            // category.
            if (!_isNotActiveInNormalState.HasValue)
            {
                if (TechEquip is not null)
                {
                    _isNotActiveInNormalState = !string.IsNullOrEmpty(UseInCalcTe(this, PowerCalculationMode.Normal));
                    return _isNotActiveInNormalState.Value;
                }

                // Both reserved categories are excluded in the normal mode, while in the
                // tech-emergency mode only ReservedByKReplacement is.
                if (ObjCategory == ElObjCategory.ReservedEquipment || ObjCategory == ElObjCategory.ReservedByKReplacement)
                {
                    _isNotActiveInNormalState = true;
                    return _isNotActiveInNormalState.Value;
                }

                // Lighting and shielding units are judged by their own work-mode rules rather than
                // by category.
                if (ConsumerObject is ElLighting lighting)
                {
                    _isNotActiveInNormalState = !string.IsNullOrEmpty(UseInCalcLighting(lighting, PowerCalculationMode.Normal));
                    return _isNotActiveInNormalState.Value;
                }

                if (ConsumerObject is ElShieldingUnit shieldingUnit)
                {
                    _isNotActiveInNormalState = !string.IsNullOrEmpty(UseInCalcShieldingUnit(shieldingUnit, PowerCalculationMode.Normal));
                    return _isNotActiveInNormalState.Value;
                }

                // Anything else, including a consumer with no matching object, is active in the
                // normal mode.
                _isNotActiveInNormalState = false;
            }

            return _isNotActiveInNormalState.Value;
        }
    }

    private bool IsNotActiveInTechEmergencyState
    {
        get
        {
            // Same order as IsNotActiveInNormalState, but using the TechEmergency reasons of the
            // UseInCalc methods.
            if (!_isNotActiveInTechEmergencyState.HasValue)
            {
                if (TechEquip is not null)
                {
                    _isNotActiveInTechEmergencyState = !string.IsNullOrEmpty(UseInCalcTe(this, PowerCalculationMode.TechEmergency));
                    return _isNotActiveInTechEmergencyState.Value;
                }

                // ReservedEquipment is not listed here, so such a consumer stays active in the
                // tech-emergency calculation unless another check excludes it.
                if (ObjCategory == ElObjCategory.ReservedByKReplacement)
                {
                    _isNotActiveInTechEmergencyState = true;
                    return _isNotActiveInTechEmergencyState.Value;
                }

                if (ConsumerObject is ElLighting lighting)
                {
                    _isNotActiveInTechEmergencyState = !string.IsNullOrEmpty(UseInCalcLighting(lighting, PowerCalculationMode.TechEmergency));
                    return _isNotActiveInTechEmergencyState.Value;
                }

                if (ConsumerObject is ElShieldingUnit shieldingUnit)
                {
                    _isNotActiveInTechEmergencyState = !string.IsNullOrEmpty(UseInCalcShieldingUnit(shieldingUnit, PowerCalculationMode.TechEmergency));
                    return _isNotActiveInTechEmergencyState.Value;
                }

                _isNotActiveInTechEmergencyState = false;
            }

            return _isNotActiveInTechEmergencyState.Value;
        }
    }

    /// <inheritdoc />
    public override bool GetIsNotUseInCalculation(PowerCalculationMode powerCalculationMode, PowerCalculationSeason season)
    {
        // Every check is joined by ||, so evaluation stops at the first true one; when
        // IsReservedEquipFound is true, the cached mode flag is not computed at all. Example: mode
        // Normal, season Winter, TechEquip with Summer seasonality and no other reason gives true
        // through IsNotUseInCurrentSeason.
        switch (powerCalculationMode)
        {
            case PowerCalculationMode.Normal:
                return IsReservedEquipFound ||
                       IsNotActiveInNormalState ||
                       IsNotUseOnInputToBuilding ||
                       IsNotUseInCurrentSeason(season);
            case PowerCalculationMode.TechEmergency:
                return IsReservedEquipFound ||
                       IsNotActiveInTechEmergencyState ||
                       IsNotUseOnInputToBuilding ||
                       IsNotUseInCurrentSeason(season);
            default:
                // Any mode other than Normal and TechEmergency is rejected with an exception
                // rather than treated as included.
                throw new ArgumentOutOfRangeException(nameof(powerCalculationMode), powerCalculationMode, null);
        }
    }

    private bool IsNotUseInCurrentSeason(PowerCalculationSeason season)
    {
        // Consumers without technical equipment have no seasonality and are never excluded by
        // season.
        if (TechEquip is null)
        {
            return false;
        }

        WorkSeasonality seasonality = TechEquip.WorkSeasonality;

        bool isNotUseInCurrentSeason;

        switch (season)
        {
            case PowerCalculationSeason.Winter:
                // A load marked Summer is excluded in the winter calculation, and one marked
                // Winter in the summer calculation; any other seasonality is never excluded.
                isNotUseInCurrentSeason = seasonality is WorkSeasonality.Summer;
                break;
            case PowerCalculationSeason.Summer:
                isNotUseInCurrentSeason = seasonality is WorkSeasonality.Winter;
                break;
            default:
                // Seasons other than Winter and Summer throw.
                throw new ArgumentOutOfRangeException(nameof(season), season, null);
        }

        return isNotUseInCurrentSeason;
    }

    /// <summary>
    ///   Признак использования НМ ТП в расчете
    /// </summary>
    /// <param name="consumer">Данные потребителя</param>
    /// <param name="calculationMode">Режим расчета</param>
    /// <returns>Если РЭТ не используется в расчете то текст описывающий причину, иначе пустой текст</returns>
    public static string UseInCalcTe(ElConsumerData consumer, PowerCalculationMode calculationMode)
    {
        // The first matching rule decides the reason, so a short-time item reports TemporaryEquip
        // even if its purpose would also exclude it. The guard throws when the consumer has no
        // TechEquip; the private properties of this class call this method only after checking
        // TechEquip.
        var te = consumer.TechEquip;

        Guard.ThrowIf.Variable.IsNull(te, nameof(te));

        if (te.WorkMode == BehaviourWorkEnum.ShortTimeMode)
        {
            return WireCommonLocalizationDictionary.TemporaryEquip.GetLocalizedString(); //Временный режим работы
        }

        // Emergency-purpose equipment is excluded only from the normal calculation. In
        // TechEmergency it falls through to the later checks.
        if (te.PurposeWorkMode == PurposeWorkEnum.EMERGENCY && calculationMode == PowerCalculationMode.Normal)
        {
            return WireCommonLocalizationDictionary.ReserveByKreplacement.GetLocalizedString(); //Резервный по КВТ
        }

        // A reserve item is excluded in either mode only once a reserve circuit has been found;
        // otherwise it is counted.
        if (te.PurposeWorkMode == PurposeWorkEnum.RESERVE && consumer.IsReservedEquipFound)
        {
            return WireCommonLocalizationDictionary.Rezerve.GetLocalizedString(); //Резервный. Найдена резервная цепь.
        }

        // Example: WorkOnlyNormal with mode TechEmergency returns OperatesInNormalMode, while the
        // same item in Normal mode reaches the empty result.
        if (te.PurposeWorkMode == PurposeWorkEnum.WorkOnlyNormal && calculationMode == PowerCalculationMode.TechEmergency)
        {
            return WireCommonLocalizationDictionary.OperatesInNormalMode.GetLocalizedString(); //Работает в нормальном режиме
        }

        // Empty text means the equipment takes part in the calculation; the callers in this class
        // test the result with string.IsNullOrEmpty.
        return string.Empty;
    }

    /// <summary>
    ///   Признак использования освещения в расчете на работу в нормально рабочем или аварийном режиме
    /// </summary>
    /// <param name="lighting">Объект освещения</param>
    /// <param name="calculationMode">Режим расчета</param>
    /// <returns>Если освещение не используется в расчете то текст описывающий причину, иначе пустой текст</returns>
    public static string UseInCalcLighting(ElLighting lighting, PowerCalculationMode calculationMode)
    {
        // Emergency lighting is left out of the normal calculation only, while repair-mode
        // lighting is left out of both modes.
        if (lighting.WorkMode == ElLtWorkMode.EMERGENCY_MODE && calculationMode == PowerCalculationMode.Normal)
        {
            return WireCommonLocalizationDictionary.EmergencyModeWork.GetLocalizedString(); //Работает в аварийном режиме
        }

        if (lighting.WorkMode == ElLtWorkMode.REPAIR_MODE)
        {
            return WireCommonLocalizationDictionary.WorkOnRepairMode.GetLocalizedString(); //Работает в ремонтном режиме
        }

        return string.Empty;
    }

    /// <summary>
    ///   Признак использования ЛЩУ в расчете на работу в нормально рабочем или аварийном режиме
    /// </summary>
    /// <param name="shieldingUnit">ЛЩУ</param>
    /// <param name="calculationMode">Режим расчета</param>
    /// <returns>Если ЛЩУ не используется в расчете то текст описывающий причину, иначе пустой текст</returns>
    public static string UseInCalcShieldingUnit(ElShieldingUnit shieldingUnit, PowerCalculationMode calculationMode)
    {
        // Same rules as for lighting, applied to the shielding unit's ElLtWorkMode.
        if (shieldingUnit.WorkMode == ElLtWorkMode.EMERGENCY_MODE && calculationMode == PowerCalculationMode.Normal)
        {
            return WireCommonLocalizationDictionary.EmergencyModeWork.GetLocalizedString(); //Работает в аварийном режиме
        }

        if (shieldingUnit.WorkMode == ElLtWorkMode.REPAIR_MODE)
        {
            return WireCommonLocalizationDictionary.WorkOnRepairMode.GetLocalizedString(); //Работает в ремонтном режиме
        }

        return string.Empty;
    }

    /// <summary>
    ///   Признак использования потребителя в расчете.
    /// </summary>
    /// <returns>Если на вводе потребителя не используется то текст описывающий причину, иначе пустой текст</returns>
    public static string UseInCalcOnInputToBuilding() => WireCommonLocalizationDictionary.NotUseOnInputToBuilding.GetLocalizedString(); //Не используется на вводе в здание
}
