/*
 * Zone item for a zone with exactly one physical contour, showing that contour's properties
 * instead of the id and names row.
 */
using System.ComponentModel;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;
using Prisarix.Common.Guard;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.ViewModels;

internal sealed class AreaHierarchySingleContourZoneViewModel : AreaHierarchyZoneViewModel,
                                                                TerritoryServices.ViewModels.IBimAreaContourViewModel
{
    public AreaHierarchySingleContourZoneViewModel(ZoneNode node) : base(node)
    {
        ThrowIf.Argument.IsNull(node);

        AreaContour = node.PhysicalContours[0];
        // Replaces the id and names properties object built by the base constructor. Any contour
        // property change then calls OnTextChanged.
        PropertyItems = new object[] { AreaContour };

        ((INotifyPropertyChanged)AreaContour).PropertyChanged += (_, _) => OnTextChanged();
    }

    /// <summary>
    /// Computed on each read from the current node.
    /// </summary>
    public override string Text => HierarchyDisplayNames.GetSingleContourNodeDisplayName(Node);
    public IAcadContour AreaContour { get; }
}
