/*
 * Base for helpers that add their own ToolStrip to a ListControl's top tool strip panel. The
 * control it receives must not be null.
 */
using System.Windows.Forms;

namespace Prisarix.Studio.Forms
{
    public class ListControlExtension
    {
        protected ListControl _listControl;

        protected ListControlExtension(ListControl listControl)
        {
            Guard.ThrowIf.Argument.IsNull(listControl, nameof(listControl));
            _listControl = listControl;
        }

        protected ToolStrip AddToolStrip()
        {
            var result = new ToolStrip();
            // If ToolBar or its top panel is null, the strip is still returned but is not shown.
            _listControl.ToolBar?.TopToolStripPanel?.Controls.Add(result);
            return result;
        }
    }
}
