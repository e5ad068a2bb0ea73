/*
 * Tree row that keeps its items in source order, shows the item's text, and starts expanded for
 * building model projects or items marked to expand by default.
 */
using Prisarix.CAE;
using Prisarix.CAE.Module.BuildingModel.BuildingModelWizardPlugins;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;

namespace Prisarix.Piping.Common.Module;

public sealed class BuildingSortTableItem : SortTableItem
{
    public override void Build(IItem item)
    {
        base.Build(item);

        IsSorted = false;
        Text = item.Text;
        OwnExpandFlag = true;
        Expand = item is IBuildingModelProject || item is IExpandByDefault;
    }
}
