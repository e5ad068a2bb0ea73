using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS;

/// <summary>
/// Pairs each value with its display text. POWER is value 0 and therefore the default.
/// </summary>
[Enum(new object[]
{
    CableTypeEnum.POWER, WireCommonLocalizationDictionary.PowerCable,
    CableTypeEnum.CONTROL, WireCommonLocalizationDictionary.ControlCable,
    CableTypeEnum.INFO, WireCommonLocalizationDictionary.InfoCable
})]
public enum CableTypeEnum
{
    POWER,
    CONTROL,
    INFO,

    /// <summary>
    /// A cable of the automation application's cable lines, laid on the trace segments as a whole
    /// cable rather than by its purpose.
    /// </summary>
    Cable,

    // Members the callers name beyond the ones above.
    Internal,

    /// <summary>Другое имя <see cref="POWER"/>.</summary>
    Power = POWER,

    /// <summary>Другое имя <see cref="INFO"/>: a data (information) cable.</summary>
    Data = INFO,

    /// <summary>A trunk cable of the OPS lines.</summary>
    Магистральный = 5,
}
