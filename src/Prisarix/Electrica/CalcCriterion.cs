using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Localization;

namespace Prisarix.Electrica;

/// <summary>
/// Критерии для расчета ПРМ (Расчет ведется по прямому расчету, Из наиболее загруженной фазы, По наиболее мощному электроприемнику
/// </summary>
[EnumAttribute(new object[] { CalcCriterion.Default, StudioKitLocalizationDictionary.ПоУмолчанию,
        CalcCriterion.DirectCalc, ElectricaCoreLocalizationDictionary.ПрямойРасчет,
        CalcCriterion.MostLoadedPhase, ElectricaCoreLocalizationDictionary.НаиболееЗагруженнаяФаза,
        CalcCriterion.MostPowerfulConsumer, ElectricaCoreLocalizationDictionary.НаиболееМощныйЭлектроприёмник
       })]
internal enum CalcCriterion
{
    ///<summary>
    /// Настройка по умолчанию
    ///</summary>
    Default,

    ///<summary>
    /// Расчет ведется по прямому расчету
    ///</summary>
    DirectCalc,

    ///<summary>
    /// Из наиболее загруженной фазы
    ///</summary>
    MostLoadedPhase,

    ///<summary>
    /// По наиболее мощному электроприемнику
    ///</summary>
    MostPowerfulConsumer,

    // Members the callers name beyond the ones above.
    DisbalancedLoad
}
