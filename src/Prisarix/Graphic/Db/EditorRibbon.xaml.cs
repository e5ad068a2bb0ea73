/*
 * Fluent ribbon whose ClearTitle collapses the template's title bar, if the applied template
 * contains one.
 */
using System.Windows.Controls.Ribbon;
using Fluent;

namespace Prisarix.Graphic.Db;

public sealed class EditorRibbon : Ribbon
{
    public void ClearTitle()
    {
        if (GetTemplateChild("PART_RibbonTitleBar") is RibbonTitleBar titleBar)
            titleBar.Visibility = System.Windows.Visibility.Collapsed;
    }
}
