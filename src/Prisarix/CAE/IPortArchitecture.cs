namespace Prisarix.CAE
{
    /// <summary>
    /// A part of the port structure of the attaching of devices: a port, or an object that is a
    /// master or a slave of ports.
    /// </summary>
    public interface IPortArchitecture
    {
    }
}
