/*
 * Territory item for a territory with exactly one physical contour, so the contour itself drives
 * the property view and the text.
 */
using System.ComponentModel;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;
using Prisarix.Common.Guard;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.ViewModels;

internal sealed class AreaHierarchySingleContourTerritoryViewModel : AreaHierarchyTerritoryViewModel,
                                                                     TerritoryServices.ViewModels.IBimAreaContourViewModel
{
    public AreaHierarchySingleContourTerritoryViewModel(TerritoryNode node) : base(node)
    {
        ThrowIf.Argument.IsNull(node);

        // Indexing with [0] throws on an empty list, and the creator builds this item only when
        // the count is one.
        AreaContour = node.PhysicalContours[0];
        PropertyItems = new object[] { AreaContour };

        ((INotifyPropertyChanged)AreaContour).PropertyChanged += (_, _) => OnTextChanged();
    }

    /// <summary>
    /// Overrides the base's fixed short name with a single-contour name computed on every read, so
    /// the contour's change notifications refresh it.
    /// </summary>
    public override string Text => HierarchyDisplayNames.GetSingleContourNodeDisplayName(Node);
    public IAcadContour AreaContour { get; }
}
