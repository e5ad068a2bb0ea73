using System.Collections.Generic;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Gives the property-grid toolbar buttons for the shown objects.
    /// </summary>
    public interface IPropertyGridMenuProvider
    {
        /// <summary>
        /// Buttons for the objects shown in the grid.
        /// </summary>
        List<PropertyGridButtonCommandItem> GetToolStripItems(List<object> objs);
    }
}
