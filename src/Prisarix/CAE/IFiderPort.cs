namespace Prisarix.CAE
{
    /// <summary>
    /// Port of a feeder: the feeder's slaves hang on it as on any port.
    /// </summary>
    public interface IFiderPort : IPort
    {
    }
}
