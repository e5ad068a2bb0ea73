/*
 * Two seasons for power calculation: Summer is 0 and Winter is 1.
 */
namespace Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;

public enum PowerCalculationSeason
{
   Summer,
   Winter
}
