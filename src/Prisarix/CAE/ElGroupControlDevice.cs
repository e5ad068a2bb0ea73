/*
 * Net item that carries a settable list of control connections.
 */
using System.Collections.Generic;
using Prisarix.Studio;
using Prisarix.Et;
using Prisarix.SCS;

namespace Prisarix.CAE
{
    public class ElGroupControlDevice : EtConnNetItem,IControlConnectionDevice
    {
        public List<EtConnNetItem> ControlConnections { get; set; }
    }
}
