/*
 * Contract for processing a net from start nodes, optionally with a given iterator.
 */
using Prisarix.Acad.NetTools;

namespace Prisarix.Acad;

public interface IAcadEdgeNetBuilder
{
    void ProcessNet(IAcadObject[] startNodes);
    void ProcessNet(AcadEdgeNetIterator iter, IAcadObject[] startNodes);
}
