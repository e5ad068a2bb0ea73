using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.SP130.Enums;

/// <summary>
/// Each method is paired with its localized label; a new member needs a matching entry here.
/// </summary>
[EnumAttribute(
    SpTableMethod.SingleKc, Sp130LocalizationDictionary.ПостоянныйКс,
    SpTableMethod.ByDeviceCount, Sp130LocalizationDictionary.ПоЧислуПриборов,
    SpTableMethod.ByInstPower, Sp130LocalizationDictionary.ПоУстановленнойMощности)]
public enum SpTableMethod
{
    /// <summary>
    /// One fixed coefficient, with no table lookup by count or power.
    /// </summary>
    SingleKc, //Одно значение коэффициента
    ByDeviceCount, //По числу электроприёмников
    ByInstPower, //По установленной мощности

    // Members the callers name beyond the ones above.
    AsDeviceCountTable,
    AsDevicePowerTable,
    AsExactKc,
    SpDeviceCountTable,
    SpDevicePowerTable,
    SpExact,
    UseValue
}
