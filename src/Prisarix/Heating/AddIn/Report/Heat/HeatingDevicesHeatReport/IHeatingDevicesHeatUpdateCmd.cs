using Prisarix.Heating.AddIn.Report.Hydralic.RingHydralicParams;

namespace Prisarix.Heating.AddIn.Report.Heat.HeatingDevicesHeatReport
{
	/// <summary>
	/// The report command of <see cref="HeatingDevicesHeatUpdateCmd"/>, through which callers build its documents.
	/// </summary>
	public interface IHeatingDevicesHeatUpdateCmd : IHeatingHydralicUpdateCmd
	{
	}
}
