/*
 * A toolbar that shows its overflow area only while some items have spilled over, by binding the
 * template's overflow grid visibility to HasOverflowItems.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Prisarix.Studio.Core.UI.Bars.Tool;

sealed class ToolBand : ToolBar
{
    #region ENVIRONMENT

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        // If the template has no element named OverflowGrid, no binding is made.
        var grid = GetTemplateChild(@"OverflowGrid") as FrameworkElement;
        if(grid != null)
        {
            var binding = new Binding(nameof(HasOverflowItems))
            {
                Source = this,
                Converter = new BooleanToVisibilityConverter()
            };

            grid.SetBinding(VisibilityProperty, binding);
        }
    }

    #endregion
}
