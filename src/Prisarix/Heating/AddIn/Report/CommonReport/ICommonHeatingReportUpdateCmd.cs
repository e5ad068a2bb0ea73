using Prisarix.Heating.AddIn.Report.Hydralic.RingHydralicParams;

namespace Prisarix.Heating.AddIn.Report.CommonReport
{
    /// <summary>
    /// The report command of <see cref="CommonHeatingReportUpdateCmd"/>, through which callers build its documents.
    /// </summary>
    public interface ICommonHeatingReportUpdateCmd : IHeatingHydralicUpdateCmd
    {
    }
}
