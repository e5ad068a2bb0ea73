using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.Electrica.Reports
{
    /// <summary>
    /// Кабель от порта управления к панели в справочнике по контрольным соединениям
    /// </summary>
    [CableRegisterTable(Text = ElectricaCoreLocalizationDictionary.КЖ_КонтрольныеСоединения)]
    public sealed class ElPowerControlDicRecord : ElControlDicRecord
    {
        /// <summary>
        /// Row type for the control-connections register table; the cable comes from the port's
        /// catalogue entry, which the caller sets.
        /// </summary>
        public ElPowerControlDicRecord(string traceCanalsName, string traceCanalsLength, string traceCanalSizes, bool aggregateSameCableSupports)
            : base(traceCanalsName, traceCanalsLength, traceCanalSizes, aggregateSameCableSupports)
        { }

        /// <summary>
        /// Кабель порта управления
        /// </summary>
        [CableRegisterField(Text = WireCommonLocalizationDictionary.ЭлементКабеля, Category = ElectricaCoreLocalizationDictionary.Кабель_БД)]
        public ElWire Wire { get; set; }
    }
}
