/*
 * Group-connection register row that behaves exactly like ElCalcCableDicRecord; it only adds the
 * table caption attribute and passes its constructor arguments straight through.
 */
using System.ComponentModel.DataAnnotations;
using Prisarix.Electrica.Localization;

namespace Prisarix.Electrica.Reports
{
    /// <summary>
    /// Потребитель в справочнике по групповым соединениям
    /// </summary>
    [CableRegisterTable(Text = ElectricaCoreLocalizationDictionary.КЖ_ГрупповыеСоединения)]
    public sealed class ElGroupDicRecord : ElCalcCableDicRecord
    {
        public ElGroupDicRecord(string traceCanalsName, string traceCanalsLength, string traceCanalSizes, bool aggregateSameCabelSupports)
            : base(traceCanalsName, traceCanalsLength, traceCanalSizes, aggregateSameCabelSupports)
        { }
    }
}
