/*
 * Declares tree-item filters for the property grid and connect wizard, and a list of suitable slot
 * sockets that can be set and cleared.
 */
using System.Collections.Generic;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.Interfaces.Services;
public interface IOpsPropertyPageFilter
{
    bool PropGridTreeFilter(IItem item);

    bool ConnectWizardTreeFilter(IItem item);

    void SetSuitableLinks(List<IOpsSlotSocket> links);

    void ClearSuitableLinks();
}
