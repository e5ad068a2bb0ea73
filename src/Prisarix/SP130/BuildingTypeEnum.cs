using Prisarix.Reflection;
using static Prisarix.ObjectLib.SP130.Localization.Sp130LocalizationDictionary;

namespace Prisarix.SP130;

/// <summary>
/// The Enum attribute pairs each member with a localized label, so every new member needs a label
/// entry here.
/// </summary>
[Enum(
    BuildingTypeEnum.DEFAULT, ПитающаяЛиния_ввод,
    BuildingTypeEnum.HOME_INPUT, ВводВЖилоеЗдание,                  // Ввод в жилое здание
    BuildingTypeEnum.OFFICE_INPUT, ВводВОбщественноеЗдание,         // Ввод в общественное здание
    BuildingTypeEnum.DORMITORY_INPUT, ВводВОбщежитиеКоридорногоТипа, // Ввод в общежитие коридорного типа
    BuildingTypeEnum.EAT_INPUT, ВводВПредприятиеОбщественногоПитанияИлиПищеблок_Формула11_,
    BuildingTypeEnum.EAT_INPUT_K07, ВводВПредприятиеОбщественногоПитанияИлиПищеблок_Формула11_k_07,
    BuildingTypeEnum.EAT_SUPPLY_LINE, ПитающаяЛинияПред_Общ_Питания_ИлиПищеблока_Формула10_,
    BuildingTypeEnum.PLANT_INPUT, ВводВПромышленноеЗдание,
    BuildingTypeEnum.FLAT_BOARD, КвартирныйЩиток
)]
public enum BuildingTypeEnum
{
    DEFAULT,
    HOME_INPUT,         // Ввод в жилое здание
    OFFICE_INPUT,       // Ввод в общественное здание
    DORMITORY_INPUT,    // Ввод в общежитие коридорного типа
    /// <summary>
    /// Member order differs from the attribute list, and EAT_INPUT_K07 is last, so underlying
    /// values depend on declaration order, not on the attribute.
    /// </summary>
    EAT_INPUT,
    PLANT_INPUT,
    EAT_SUPPLY_LINE,
    FLAT_BOARD,
    /// <summary>
    /// Appended last so existing numeric values stay unchanged; insert new members after it for the
    /// same reason.
    /// </summary>
    EAT_INPUT_K07,

    // Members the callers name beyond the ones above.
    APARTMENT_BUILDING,
    BUILDING_TYPE_FLAT_ROOM,
    CottageTownhouse,
    CottageTownhouseAutonomous,
    Dormitory,
    EducationOrHealCare,
    EntertainmentCenters,
    Farmstead,
    Flat,
    FlatInHousing,
    GasStation,
    Hotel,
    House,
    Industrial,
    MotelHostel,
    None,
    Nonresidential,
    Office,
    Public,
    PublicMultifunctional,
    QuarterBuilding,
    Residential,
    SingleFamilyHousing,
    SingleFamilyHousingAutonomous,
    Undefined,
    WarmToolShops
}
