/*
 * Code-behind for the XAML templates that the diagnostics reporter passes to the log.
 */
namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Diagnostics;

public sealed partial class AreaHierarchyLogTreeTemplates
{
    public AreaHierarchyLogTreeTemplates()
    {
        InitializeComponent();
    }
}
