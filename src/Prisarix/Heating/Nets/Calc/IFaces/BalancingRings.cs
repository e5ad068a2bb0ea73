using Str = Prisarix.Heating.Nets.Localization.HtNetsLocalizationDictionary;
namespace Prisarix.Heating.Nets.Calc.IFaces;

using Prisarix.Reflection;
using static Prisarix.Heating.Nets.Localization.HtNetsLocalizationDictionary;

/// <summary>
/// Тип балансировки 
/// </summary>
[EnumAttribute(
    BalancingRings.SelectedRings, ВыбранныеКольца,
    BalancingRings.AllRings, ВсеКольца)]
public enum BalancingRings
{
    /// <summary>
    /// Только для выбранных колец
    /// </summary>
    SelectedRings,

    /// <summary>
    /// Для всех колец
    /// </summary>
    AllRings,
}
