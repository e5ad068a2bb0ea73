using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Common.Nets;
using Prisarix.SCS.Reports.Cabling;

namespace Prisarix.SCS.AddIn.Reports.Cabling
{
    /// <summary>
    /// Builds the rows of the cabling tables from the shortest ways the Dijkstra search found
    /// between a port's object and the cabinet; CableNumber is the number the next cable row gets.
    /// </summary>
    public interface ICablingDataUtils
    {
        int CableNumber { set; }

        List<IJointObject> GetValidJoint(DijkstraAlgorithm algorithm, IAcadObject obj);

        List<ScsTableCablingRecord> ProcessPort(IScsShell shell, IAcadNet net, ScsPort port, DijkstraResult dijRes);

        List<ScsTableCablingRecord> CreatePortRecords(IScsPort port, IAcadNet net, IAcadObject slaveObject,
                                                      DijkstraResult dijRes, string slaveName, IScsShell shell,
                                                      string partNumber);
    }
}
