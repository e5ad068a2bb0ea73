/*
 * Classifies buildings into the groups of table 6.11П, with NOT_SET as the default. The Enum
 * attribute places each value beside a localization entry for its caption, covering all six
 * members.
 */
using Prisarix.Common.Guard;
using Prisarix.Reflection;
using static Prisarix.CAE.Localization.CaeProjectLocalizationDictionary;
using static Prisarix.ObjectLib.SP130.Localization.Sp130LocalizationDictionary;

namespace Prisarix.SP130;

[Enum(
    SpBuildingT11.NOT_SET, НеЗадано,
    SpBuildingT11.P1, _6_11П_1_ПредприятияТорговлиИОбщественногоПитания_Гостиницы_,
    SpBuildingT11.P2, _6_11П_2_ОбщеобразовательныеШколы_СпециальныеУчебныеЗаведения_Профтехучилища_,
    SpBuildingT11.P3, _6_11П_3_ДетскиеЯсли_сады_,
    SpBuildingT11.P4, _6_11П_4_Ателье_КомбинатыБытовогоОбслуживания_ХимчисткиСПрачечными_Парикмахерские_,
    SpBuildingT11.P5, _6_11П_5_ОрганизацииИУчрежденияУправления_ФинансированияИКредитования_ПроектныеИКонструкторские_
)]
public enum SpBuildingT11
{
    /// <summary>
    /// Explicit values tie each group to its table number, so P3 stays 3 whatever the member order.
    /// NOT_SET at 0 is what an uninitialized field of this type holds.
    /// </summary>
    NOT_SET = 0,
    P1 = 1,
    P2 = 2,
    P3 = 3,
    P4 = 4,
    P5 = 5
}
