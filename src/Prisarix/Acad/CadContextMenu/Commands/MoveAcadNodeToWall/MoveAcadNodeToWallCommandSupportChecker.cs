/*
 * Allows the move-to-wall command only for a non-empty selection made up entirely of nodes whose
 * WiseObjectType is Opening.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.Extensions;
using System.Collections.ObjectModel;
using System.Linq;

namespace Prisarix.Acad.CadContextMenu.Commands.MoveAcadNodeToWall;

public sealed class MoveAcadNodeToWallCommandSupportChecker
{
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        // A first object that is a building model DWG view rejects the whole selection before the
        // node check runs.
        if (objects.FirstOrDefault() is IBuildingModelObjectDwgView)
        {
            return false;
        }

        return !objects.IsEmpty() && objects.All(o => o is IAcadNode { WiseObjectType: WiseObjectType.Opening });
    }
}
