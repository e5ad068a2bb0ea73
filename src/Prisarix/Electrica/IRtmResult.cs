/*
 * Extends an RTM row with per-phase totals: active and reactive sums for ABC and for each phase,
 * plus a non-nullable MaxPhase.
 */
using Prisarix.Electrica;

namespace Prisarix.Electrica
{
    public interface IRtmResult: IRtmRecord
    {
        ElPhaseEnum MaxPhase { get; }
        double Pabc { get; }
        double Pa { get; }
        double Pb { get; }
        double Pc { get; }

        double Qabc { get; }
        double Qa { get; }
        double Qb { get; }
        double Qc { get; }
    }
}
