using Prisarix.Heating.AddIn.Report.Hydralic.RingHydralicParams;

namespace Prisarix.Heating.AddIn.Report.Hydralic.SmallRingsReport
{
    /// <summary>
    /// The report command of <see cref="SmallHydralicRingsUpdateCmd"/>, through which callers build its documents.
    /// </summary>
    public interface ISmallHydralicRingsUpdateCmd : IHeatingHydralicUpdateCmd
    {
    }
}
