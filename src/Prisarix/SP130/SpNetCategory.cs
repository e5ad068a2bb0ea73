using Prisarix.Reflection;
using static Prisarix.ObjectLib.SP130.Localization.Sp130LocalizationDictionary;

namespace Prisarix.SP130;

/// <summary>
/// Network levels used as the argument of ISocketSpTable.GetValue.
/// </summary>
[Enum(
    SpNetCategory.GROUP, ГрупповыеСети,
    SpNetCategory.SUPPLY, ПитающиеСети,
    SpNetCategory.BUILDING, ВводыЗданий
)]
public enum SpNetCategory
{
    /// <summary>
    ///     Групповые Сети
    /// </summary>
    GROUP,

    /// <summary>
    ///     Питающие сети
    /// </summary>
    SUPPLY,

    /// <summary>
    ///     Вводы зданий
    /// </summary>
    BUILDING,

    // Members the callers name beyond the ones above.
    Вторая,
    Первая
}
