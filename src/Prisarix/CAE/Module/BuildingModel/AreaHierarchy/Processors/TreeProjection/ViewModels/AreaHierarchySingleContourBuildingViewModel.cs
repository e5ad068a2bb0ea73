/*
 * Building item for a building with exactly one physical contour, letting that contour stand in
 * for the node in the tree and in the property view.
 */
using System.ComponentModel;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;
using Prisarix.Common.Guard;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.ViewModels;

internal sealed class AreaHierarchySingleContourBuildingViewModel : AreaHierarchyBuildingViewModel,
                                                                    TerritoryServices.ViewModels.IBimAreaContourViewModel
{
    public AreaHierarchySingleContourBuildingViewModel(BuildingNode node) : base(node)
    {
        ThrowIf.Argument.IsNull(node);

        // Needs at least one contour, and the creator picks this class only when the count is
        // exactly one. The contour then replaces whatever property items the base constructor set.
        AreaContour = node.PhysicalContours[0];
        PropertyItems = new object[] { AreaContour };

        ((INotifyPropertyChanged)AreaContour).PropertyChanged += (_, _) => OnTextChanged();
    }

    public override string Text => HierarchyDisplayNames.GetSingleContourNodeDisplayName(Node);
    public IAcadContour AreaContour { get; }
}
