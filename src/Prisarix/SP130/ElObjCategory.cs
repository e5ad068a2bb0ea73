/*
 * Lists the electrical load categories used to classify objects. The Enum attribute places each of
 * the first eighteen members next to a Sp130LocalizationDictionary entry for its caption. The
 * members after EL_CONSUMER_POWER have no such entry. FIRE_PROTECTION is a second name for an
 * existing value, not a separate category.
 */
using Prisarix.Reflection;
using static Prisarix.ObjectLib.SP130.Localization.Sp130LocalizationDictionary;

namespace Prisarix.SP130;

/// <summary>
/// Arguments alternate between a member and its dictionary entry. The list has its own order:
/// EL_FOODEQ comes before EL_LIFTING here but after it in the declaration. When editing, keep each
/// member directly beside its own entry.
/// </summary>
[Enum(
    ElObjCategory.EL_LIGHTING, РабочееОсвещение,
    ElObjCategory.EL_SOCKET, РозеточнаяСеть,
    ElObjCategory.EL_OVEN, ЭлектроплитыОбщ_Кор_ногоТипа,
    ElObjCategory.EL_EMERGENCY_LIGHTING, АварийноеОсвещение,
    ElObjCategory.EL_EMERGENCY_FIRE, Пожаротушение,
    ElObjCategory.EL_EMERGENCY_RESERVE, Резерв,
    ElObjCategory.EL_FLAT, ЭлектроприемникиКвартиры,
    ElObjCategory.EL_FOODEQ, _T6_7П_1_Техн_еОборудование_общ_Питания_,
    ElObjCategory.EL_FOODMEQ, _T6_7П_2_Мех_еОборудование_общ_Питания_,
    ElObjCategory.EL_DISHWASHER, _T6_7П_3_ПосудомоечныеМашины_общ_Питания_,
    ElObjCategory.EL_OFFICEBLOCK, _T6_7П_4_СиловоеОборудование,
    ElObjCategory.EL_SANITARYWARE, _T6_7П_5_Санитарнотехн_Оборудование,
    ElObjCategory.EL_FRIDGE, _T6_7П_5_10_ХолодильноеОборудование,
    ElObjCategory.EL_FRIDGECOND, _T6_7П_5_Холод_УстановкиСист_Кондиц_,
    ElObjCategory.EL_LIFTING, _T6_7П_6_ЛифтовыеУстановки_транспортеры,
    ElObjCategory.EL_POWEROTHER, _T6_7П_8_9_11_12_13_14_15_16_17_Спец_Оборудование,
    ElObjCategory.EL_CONSUMER_LIGHT, Потребитель_Освещение_,
    ElObjCategory.EL_CONSUMER_POWER, Потребитель_Сила_
)]
public enum ElObjCategory
{
    /// <summary>
    /// Underlying values count up from zero in declaration order, so EL_LIGHTING is 0 and
    /// EL_CONSUMER_POWER is 17. Inserting or reordering members changes the integer of every member
    /// after the change.
    /// </summary>
    EL_LIGHTING,
    EL_SOCKET,
    EL_OVEN,
    EL_EMERGENCY_LIGHTING,
    EL_EMERGENCY_FIRE,
    EL_EMERGENCY_RESERVE,
    EL_FLAT,
    EL_LIFTING,
    EL_SANITARYWARE,
    EL_FRIDGE,
    EL_FRIDGECOND,
    EL_FOODEQ,
    EL_FOODMEQ,
    EL_DISHWASHER,
    EL_OFFICEBLOCK,
    EL_POWEROTHER,
    EL_CONSUMER_LIGHT,
    EL_CONSUMER_POWER,

    // Members the callers name beyond the ones above.
    ACS,
    AirConditional,
    AuTech,
    Automatic,
    Dishwash,
    ESN,
    ESP,
    EmergencyLight,
    Ep,
    FireProtection,
    Flat,
    FlatLight,
    HomeAppliances,
    Inducer,
    Kitchen,
    Laundry,
    Lift,
    Light,
    LightReserveBase,
    Main,
    MaintenanceService,
    Medical,
    PowerOther,
    RESERVE,
    ReservedByKReplacement,
    ReservedEquipment,
    SCOBi,
    SCOKi,
    Socket,
    UNKNOWN,
    Zhi,
    Благоустройство,
    ВР,
    Вентиляция,
    Горячее_водоснабжение,
    Духовки,
    Квартиры,
    Механич_переработ,
    НагрузкаОбщественногоЭлектротранспорта,
    ПС,
    Пищепродуктов,
    Подъемники,
    Посудомоек,
    РозеткиДляПодключенияРезервнойЭлектроплиты,
    РозеткиЭл_плит,
    РозеткиЭл_плиты,
    Сантехника,
    Теплоснабжение,
    Учреждения,
    Холод_оборуд,
    Холодильники,
    Электроплиты,
    ЭлодвижениеОбщественноеЭлотранспортОФигурнымиНачалами,
    ЭлодвиженияПрочиеНагрузкиЭлектротранспорт,
    /// <summary>
    /// An alias that takes FireProtection's value, which is 27 counting from EL_LIGHTING at 0. Both
    /// names compare equal, and a name lookup on 27 may return either one.
    /// </summary>
    FIRE_PROTECTION = FireProtection
}
