/*
 * Read-only property-grid row for a hierarchy node, holding its id and a joined list of contour
 * names.
 */
using Prisarix.Reflection;
namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.ViewModels;

internal sealed class AreaHierarchyNodeProperties
{
    public AreaHierarchyNodeProperties(string id, string namesList)
    {
        Id = id;
        Name = namesList;
    }

    [Property(Text = CBRes.BuildingExplorerOfHierarchyNodeProperties_Id_Name, ReadOnly = true)]
    [PropertyOrder(0)]
    public string Id { get; }

    /// <summary>
    /// Holds the names list passed to the constructor, not a single name.
    /// </summary>
    [Property(Text = CBRes.BuildingExplorerOfHierarchyNodeProperties_ContourNames_Name, ReadOnly = true)]
    [PropertyOrder(1)]
    public string Name { get; }
}
