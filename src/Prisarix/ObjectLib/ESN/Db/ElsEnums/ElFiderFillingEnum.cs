using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Заполнение фидера
    /// </summary>
    [EnumAttribute(ElFiderFillingEnum.NONE, ElsLocalizationDictionary.WithoutEquipment,
        ElFiderFillingEnum.AUTOMAT, ElsLocalizationDictionary.Automat,
        ElFiderFillingEnum.AUTOMAT_UZO, ElsLocalizationDictionary.AutomatPlusUzo,
        ElFiderFillingEnum.AUTOMAT_STARTER, ElsLocalizationDictionary.AutomatPlusStarter,
        ElFiderFillingEnum.KNIFE, ElsLocalizationDictionary.KnifeSwitch,
        ElFiderFillingEnum.KNIFE_UZO, ElsLocalizationDictionary.KnifeSwitchPlusUzo,
        ElFiderFillingEnum.KNIFE_FUSE, ElsLocalizationDictionary.KnifeSwitchPlusFuse,
        ElFiderFillingEnum.FUSE, ElsLocalizationDictionary.SafeFuse,
        ElFiderFillingEnum.STARTER, ElsLocalizationDictionary.Starter,
        ElFiderFillingEnum.FREQUENCY_TRANSFORMER, ElsLocalizationDictionary.FreqTransformer,
        ElFiderFillingEnum.UZO, ElsLocalizationDictionary.Uzo,
        ElFiderFillingEnum.KNIFE_STARTER, ElsLocalizationDictionary.KnifeSwitchPlusStarter,
        ElFiderFillingEnum.KNIFE_AUTOMAT, ElsLocalizationDictionary.KnifeSwitchPlusAutomat,
        ElFiderFillingEnum.KNIFE_AUTOMAT_KNIFE, ElsLocalizationDictionary.KnifeSwitchPlusAutomatPlusKnifeSwitch,
        ElFiderFillingEnum.UZDP, ElsLocalizationDictionary.УЗДП)]
    public enum ElFiderFillingEnum
    {
        /// <summary>
        /// Без оборудования
        /// </summary>
        NONE,
        /// <summary>
        /// Автомат
        /// </summary>
        AUTOMAT,
        /// <summary>
        /// Автомат + УЗО
        /// </summary>
        AUTOMAT_UZO,
        /// <summary>
        /// Автомат + Пускатель 
        /// </summary>
        AUTOMAT_STARTER,
        /// <summary>
        /// Рубильник
        /// </summary>
        KNIFE,
        /// <summary>
        /// Рубильник + УЗО
        /// </summary>
        KNIFE_UZO,
        /// <summary>
        /// Рубильник + Предохранитель
        /// </summary>
        KNIFE_FUSE,
        /// <summary>
        /// Предохранитель
        /// </summary>
        FUSE,
        /// <summary>
        /// Пускатель
        /// </summary>
        STARTER,
        /// <summary>
        /// Преобразователь частоты
        /// </summary>
        FREQUENCY_TRANSFORMER,
        /// <summary>
        /// УЗО
        /// </summary>
        UZO,
        /// <summary>
        /// Рубильник + Пускатель
        /// </summary>
        KNIFE_STARTER,
        /// <summary>
        /// Рубильник + Автомат
        /// </summary>
        KNIFE_AUTOMAT,
        /// <summary>
        /// Рубильник + Автомат + Рубильник
        /// </summary>
        KNIFE_AUTOMAT_KNIFE,
        /// <summary>
        /// УЗДП
        /// </summary>
        UZDP,

        // Members the callers name beyond the ones above.
        AlphaOverloadBreaker,
        AlphaPush,
        BREAK_KNIFE_AVOMETER,
        BREAK_KNIFE_TRANSFORMATOR,
        Contactor,
        GasBreaker,
        HighVoltageBreaker,
        IndoorSwitchGear,
        OverloadBreaker,
        Push,
        ReleaseBreaker,
        SF6Breaker,
        ShellTransformer,
        VacuumBreaker,
        SafeAnomatStarter,
        KnifeSwitchUzo,
        KnifeSwitchFuse,
        KnifeSwitchStarter,
        KnifeSwitchAutomat,
        XwoKnifeSwitchAutomat,

        // The fider's filling codes (ElFider.FiderFilling, which its ConvertFiderGadgets turns into the same devices):
        // other names of the fillings above.
        A = AUTOMAT,
        ChE = FREQUENCY_TRANSFORMER,
        P = FUSE,
        R = KNIFE,
        RA = KNIFE_AUTOMAT,
        RK = KNIFE_AUTOMAT_KNIFE,
        RP = KNIFE_FUSE,
        RTK = KNIFE_STARTER,
        RU = KNIFE_UZO,
        TK = AUTOMAT_STARTER,
        TKP = STARTER,
        TU = AUTOMAT_UZO,
        TUP = UZO
    }
}
