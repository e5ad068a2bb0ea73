namespace Prisarix.CAE
{
    /// <summary>
    /// An object that takes part in the attaching of devices through ports, as the master that
    /// holds the ports or as a slave attached to one.
    /// </summary>
    public interface IPortMasterSlave : IPortArchitecture
    {
    }
}
