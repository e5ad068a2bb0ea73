/*
 * Derives the fider structure of a shell, the supply objects of a fider, a section structure from
 * fider ports, and the output fiders of a port master.
 */
namespace Prisarix.Electrica;

using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using ObjectLib.WireCommon.CaeFider.Model;

public interface IShellBusBuilder
{
    IEnumerable<CaeFider> GetShellFidersStructure(IFidersShell shell);

    List<IElSupplyObject> GetSupplyCalcObjects(bool isAlert, CaeFider fider);

    List<IPort> BuildSectionStructure(List<IPort> fiders);

    List<CaeFider> GetOutputFiders(IPortMaster portMaster);
}
