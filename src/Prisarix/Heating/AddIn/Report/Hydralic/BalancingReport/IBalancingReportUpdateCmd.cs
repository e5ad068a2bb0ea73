using Prisarix.Heating.AddIn.Report.Hydralic.RingHydralicParams;

namespace Prisarix.Heating.AddIn.Report.Hydralic.BalancingReport
{
    /// <summary>
    /// The report command of <see cref="BalancingReportUpdateCmd"/>, through which callers build its documents.
    /// </summary>
    public interface IBalancingReportUpdateCmd : IHeatingHydralicUpdateCmd
    {
    }
}
