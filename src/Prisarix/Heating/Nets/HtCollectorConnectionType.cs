using static Prisarix.Heating.Nets.Localization.HtNetsLocalizationDictionary;

namespace Prisarix.Heating.Nets;

using Prisarix.Reflection;

/// <summary>
/// Перечисление способов подключения коллектора.
/// </summary>
[EnumAttribute(
    HtCollectorConnectionType.Direct, ПоПрямой,
    HtCollectorConnectionType.VerticalOffset, СВертикальнымОтступом
    )]
public enum HtCollectorConnectionType
{
    /// <summary>
    /// Охватывает подключение коллектора прямой линией 
    /// от выводов коллектора к родительскому объекту.
    /// </summary>
    Direct,

    /// <summary>
    /// Охватывает подключение коллектора с вертикальным отступом
    /// от выводов коллектора к родительскому объекту.
    /// </summary>
    VerticalOffset,
}
