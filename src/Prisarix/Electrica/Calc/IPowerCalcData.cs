/*
 * Carries one supply object's power calculation state: installed and calculated values for the
 * whole object, per phase and for the largest consumer, along with read-only results, phase shares
 * and lower-voltage options. SetDataFrom and SetMasterData take PcResult values, and
 * GetMasterResultItem maps one PcResult to another.
 */
namespace Prisarix.Electrica.Calc;

using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;

public interface IPowerCalcData
{
    IElSupplyObject CalcObject
    {
        get;
    }

    double Pinst
    {
        get;
        set;
    }

    double Pcalc
    {
        get;
        set;
    }

    double Qcalc
    {
        get;
        set;
    }

    double Icalc
    {
        get;
        set;
    }

    double CosPhi
    {
        get;
        set;
    }

    double Kc
    {
        get;
        set;
    }

    /// <summary>
    /// These phase variants of the calculated values are set separately from the totals above.
    /// </summary>
    double PcalcPhase
    {
        get;
        set;
    }

    double QcalcPhase
    {
        get;
        set;
    }

    double IcalcPhase
    {
        get;
        set;
    }

    double CosPhiPhase
    {
        get;
        set;
    }

    /// <summary>
    /// These values are written separately from MaxConsumer itself, which callers can change
    /// through this interface only with SetMaxConsumer.
    /// </summary>
    double PcalcMaxConsumer
    {
        get;
        set;
    }

    double QcalcMaxConsumer
    {
        get;
        set;
    }

    double IcalcMaxConsumer
    {
        get;
        set;
    }

    double CosPhiMaxConsumer
    {
        get;
        set;
    }

    /// <summary>
    /// The result values have no setters, so callers can't assign them directly.
    /// </summary>
    double PcalcResult
    {
        get;
    }

    double IcalcResult
    {
        get;
    }

    double CosPhiResult
    {
        get;
    }

    /// <summary>
    /// The per-phase values are read-only, while PhaseDisbalance below can be set.
    /// </summary>
    double PhaseAPrp
    {
        get;
    }

    double PhaseBPrp
    {
        get;
    }

    double PhaseCPrp
    {
        get;
    }

    double PhaseDisbalance
    {
        get;
        set;
    }

    bool IsDistributionNet
    {
        get;
        set;
    }

    double Istart
    {
        get;
        set;
    }

    /// <summary>
    /// UseLowerU, LowerU1F and LowerU3F can be set here, while IElSupplyObject exposes the same
    /// three names as read-only.
    /// </summary>
    bool UseLowerU
    {
        get;
        set;
    }

    double LowerU1F
    {
        get;
        set;
    }

    double LowerU3F
    {
        get;
        set;
    }

    /// <summary>
    /// Distribution has no setter, so InitDistribution is the only member of this interface that
    /// acts on it.
    /// </summary>
    void InitDistribution();

    PcDistribution Distribution
    {
        get;
    }

    void SetMaxConsumer(IConsumerData consumerData);

    IConsumerData MaxConsumer
    {
        get;
    }

    bool CalcOnMaxConsumer
    {
        get;
        set;
    }

    void SetDataFrom(PcResult data);

    bool IsOnePhaseLoad
    {
        get;
    }

    /// <summary>
    /// Mode and season are read-only here, and IPowerCalcFactory.CreateCalcData receives both when
    /// it creates the data.
    /// </summary>
    PowerCalculationMode PowerCalculationMode
    {
        get;
    }

    PowerCalculationSeason PowerCalculationSeason
    {
        get;
    }

    void SetMasterData(PcResult masterData);

    PcResult GetMasterResultItem(PcResult thisResultItem);
}
