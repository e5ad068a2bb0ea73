using System.Collections.Generic;
using System.Linq;
using Prisarix.Studio.Forms;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;

namespace Prisarix.Controls.UI.PropertyPage
{
    /// <summary>
    /// Adds the buttons of the menu providers that the edited objects' type names
    /// (<see cref="PropertyGridMenuProviderAttribute"/>, inherited ones too) after the buttons the grid already has.
    /// Objects of different types get no provider buttons, as they get no attribute-declared ones.
    /// </summary>
    [Component]
    internal sealed class PropertyGridToolbarFiller : IPropertyGridToolbarFiller
    {
        public void FillToolbar(List<object> objs, PropertyGridViewModel propertyGridViewModel)
        {
            Guard.ThrowIf.Argument.IsNull(propertyGridViewModel, nameof(propertyGridViewModel));
            var objects = objs?.Where(o => o != null).ToList() ?? new List<object>();
            if (objects.Count == 0 || objects.Any(o => o.GetType() != objects[0].GetType()))
            {
                return;
            }

            foreach (PropertyGridMenuProviderAttribute attribute in
                     objects[0].GetType().GetCustomAttributes(typeof(PropertyGridMenuProviderAttribute), true))
            {
                // A type that is no menu provider is skipped, as the document menu skips it.
                if (!(CwPlatform.Resolve(attribute.Provider) is IPropertyGridMenuProvider provider))
                {
                    continue;
                }

                foreach (var item in provider.GetToolStripItems(objects) ?? new List<PropertyGridButtonCommandItem>())
                {
                    propertyGridViewModel.ToolbarItems.Add(item);
                }
            }
        }
    }
}
