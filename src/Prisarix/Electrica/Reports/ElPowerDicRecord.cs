using Prisarix.Electrica.Localization;

namespace Prisarix.Electrica.Reports
{
    /// <summary>
    /// Кабель питающей сети в справочнике по силовым соединениям
    /// </summary>
    [CableRegisterTable(Text = ElectricaCoreLocalizationDictionary.КЖ_СиловыеСоединения)]
    public sealed class ElPowerDicRecord : ElCalcCableDicRecord
    {
        /// <summary>
        /// Row type for the power-connections register table; its behaviour is the same as its base
        /// class.
        /// </summary>
        public ElPowerDicRecord(string traceCanalsName, string traceCanalsLength, string traceCanalSizes, bool aggregateSameCabelSupports)
            : base(traceCanalsName, traceCanalsLength, traceCanalSizes, aggregateSameCabelSupports)
        { }
    }
}
