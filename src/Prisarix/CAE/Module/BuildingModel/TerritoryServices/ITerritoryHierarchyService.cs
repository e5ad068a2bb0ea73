/*
 * Contract for building a list of composite tree items from a net, optionally loading contours.
 */
using Prisarix.Acad;
using Prisarix.Studio.Tree;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.TerritoryServices
{
    public interface ITerritoryHierarchyService
    {
        List<IItemComposite> BuildHierarchy(IAcadNet net, bool loadContours);
    }
}
