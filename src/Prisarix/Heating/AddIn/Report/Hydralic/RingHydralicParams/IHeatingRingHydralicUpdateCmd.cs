namespace Prisarix.Heating.AddIn.Report.Hydralic.RingHydralicParams
{
    /// <summary>
    /// The report command of <see cref="HeatingRingHydralicUpdateCmd"/>, through which callers build its documents.
    /// </summary>
    public interface IHeatingRingHydralicUpdateCmd : IHeatingHydralicUpdateCmd
    {
    }
}
