namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A catalogue item set into a pipe line that names the nominal diameter of the pipe it fits.
    /// </summary>
    public interface IDbDeviceWithTubeDiameter
    {
        /// <summary>The nominal diameter (Ду) of the pipe, mm.</summary>
        double Diameter { get; }
    }
}
