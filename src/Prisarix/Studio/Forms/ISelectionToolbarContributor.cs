using System.Collections.Generic;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Adds buttons to the toolbar of the selection panel for the objects selected in the drawing.
    /// </summary>
    public interface ISelectionToolbarContributor
    {
        /// <summary>
        /// Buttons for the selection; empty when the contributor has nothing to offer for it.
        /// </summary>
        IReadOnlyList<PropertyGridButtonCommandItem> GetButtons(IReadOnlyList<object> selection);
    }
}
