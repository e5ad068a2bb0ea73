/*
 * Gives a device a list of control connection items that callers can replace.
 */
namespace Prisarix.CAE;

using System.Collections.Generic;
using Prisarix.Et;

public interface IControlConnectionDevice
{
    List<EtConnNetItem> ControlConnections
    {
        get;
        set;
    }
}
