using System.Collections.ObjectModel;

namespace Prisarix.Studio.WPF.PropertyGrid
{
    /// <summary>
    /// A category of the property grid: the rows of the properties that share a category name,
    /// shown under one header that can be collapsed.
    /// </summary>
    public sealed class PropertyCategory
    {
        public PropertyCategory(string name)
        {
            Name = name ?? string.Empty;
        }

        /// <summary>
        /// Name of the category, shown in its header.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Whether the rows of the category are shown.
        /// </summary>
        public bool IsExpanded { get; set; } = true;

        /// <summary>
        /// The rows of the category.
        /// </summary>
        public ObservableCollection<PropertyViewModel> Properties { get; } = new ObservableCollection<PropertyViewModel>();
    }
}
