/*
 * Calculates Inom, single consumers and a net's power, and adds the contribution of supply objects
 * to a master's existing result. Its IPowerCalcFactory can be set through AppCalcFactory.
 */
namespace Prisarix.Electrica;

using System.Collections.Generic;
using Calc;
using Prisarix.Acad;
using Prisarix.CAE;
using ObjectLib.WireCommon.Db.DbFider;

public interface IElPowerCalculator
{
    /// <summary>
    /// Calcul Inom
    /// </summary>
    /// <param name="Pnom">PowerInput</param>
    /// <param name="PhaseCount">PhaseCount</param>
    /// <param name="CosPhi">Cos Phi</param>
    /// <param name="KPD">KPD</param>
    double CalcINom(double Pnom, PhaseCountEnum PhaseCount, double CosPhi, double KPD);

    /// <summary>
    /// РАСЧЕТ ОБЪЕКТА.
    /// </summary>
    void CalcConsumer(IConsumerData consumer);

    /// <summary>
    /// This overload takes Pnom explicitly, alongside the one that takes only the consumer.
    /// </summary>
    void CalcConsumer(IConsumerData consumer, double Pnom);

    IPowerCalcFactory AppCalcFactory
    {
        get;
        set;
    }

    void CalculatePower(IAcadNet net, IEnumerable<CaeFider> fiders, IEnumerable<IElSupplyObject> powerCalcObjects);

    /// <summary>
    /// Returns a PowerCalculationResult for calculatedMaster from its supply objects and a section
    /// mode, which is the same mode type that CreateCalcData receives.
    /// </summary>
    ElPowerCalculator.PowerCalculationResult CalculateSupplyContributionToExistedResult(
        IElSupplyObject calculatedMaster,
        IReadOnlyList<IElSupplyObject> supplyCalcObjects,
        ElPowerCalculator.CalcMode sectionCalcMode);
}
