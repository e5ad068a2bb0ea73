/*
 * Chooses the data template for toolbar items and returns ButtonTemplate for every item, whatever
 * the item or container.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prisarix.Studio.WPF.PropertyGrid
{
    public sealed class ToolbarItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SeparatorTemplate { get; set; }

        public DataTemplate ButtonTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item,
            DependencyObject container)
        {
            return ButtonTemplate;
        }
    }
}
