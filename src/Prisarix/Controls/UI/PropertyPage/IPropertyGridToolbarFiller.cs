/*
 * Fills the toolbar of a PropertyGridViewModel based on the given list of objects.
 */
using System.Collections.Generic;
using Prisarix.Studio.WPF.PropertyGrid;

namespace Prisarix.Controls.UI.PropertyPage
{
    internal interface IPropertyGridToolbarFiller
    {
        void FillToolbar(List<object> objs, PropertyGridViewModel propertyGridViewModel);
    }
}
