using System;
using System.ComponentModel;
using Prisarix.Reflection;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// A property grid: the WPF view, its tabbed form or the Windows Forms wrapper.
    /// </summary>
    public interface IPropertyGridControl
    {
        /// <summary>
        /// The object shown; reading may give the descriptor that wraps it.
        /// </summary>
        object SelectedObject { get; set; }

        /// <summary>
        /// Shows an item object.
        /// </summary>
        void SelectObject(IItemObject itemObject);

        /// <summary>
        /// Shows several objects through the given descriptor type (null: the default one).
        /// </summary>
        void SelectObjects(object[] obj, Type typeDescriptor);

        /// <summary>
        /// Reads the shown values again.
        /// </summary>
        void RefreshPropertyGrid();

        /// <summary>
        /// Forbids editing.
        /// </summary>
        bool IsReadOnly { get; set; }

        /// <summary>
        /// The form that holds the grid, for editors that open dialogs over it.
        /// </summary>
        object ParentForm { get; set; }

        /// <summary>
        /// The property selected in the grid, or null.
        /// </summary>
        PropertyDescriptor SelectedPropertyDescriptor { get; }

        /// <summary>
        /// Occurs after a property value has been changed in the grid.
        /// </summary>
        event PropertyGridValueChangedEventHandler PropertyValueChanged;
    }
}
