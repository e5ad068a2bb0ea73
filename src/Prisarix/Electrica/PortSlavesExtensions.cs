using System.Collections.Generic;
using Prisarix.CAE;

namespace Prisarix.Electrica
{
    /// <summary>
    /// The slaves of a port as the Electrica objects read them on the feeders, sections and cable
    /// outputs that implement <see cref="IPort"/> explicitly.
    /// </summary>
    public static class PortSlavesExtensions
    {
        extension(IPort port)
        {
            /// <summary>
            /// The slaves of the port for the working documentation (<see cref="IPort.Slaves"/>).
            /// </summary>
            public List<IPortSlave> Slaves => port.Slaves;
        }
    }
}
