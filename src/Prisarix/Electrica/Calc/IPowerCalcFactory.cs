/*
 * Creates calculation data for a supply object under a given mode, season and section mode.
 * CalculatePower then takes that data together with the direct consumers and supply objects, and
 * the two checks work on the data or on its distribution.
 */
namespace Prisarix.Electrica.Calc;

using System.Collections.Generic;
using Prisarix.CAE;
using ObjectLib.WireCommon.CaeFider.Calculation.Power;

public interface IPowerCalcFactory
{
    IPowerCalcData CreateCalcData(IElSupplyObject calcObject, PowerCalculationMode calcMode, PowerCalculationSeason season, ElPowerCalculator.CalcMode sectionCalcMode);

    void CalculatePower(IPowerCalcData thisData, List<IConsumerData> directConsumers, IReadOnlyList<IElSupplyObject> supplyConsumers);

    void CheckMaxConsumer(IPowerCalcData thisData);

    void CheckReservedEquipment(PcDistribution data);
}
