using System;
using System.ComponentModel;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Handler of a property value change in a property grid.
    /// </summary>
    public delegate void PropertyGridValueChangedEventHandler(object sender, PropertyGridValueChangedEventArgs e);

    /// <summary>
    /// Data of a property value change in a property grid.
    /// </summary>
    public class PropertyGridValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The property whose value changed.
        /// </summary>
        public PropertyDescriptor PropertyDescriptor { get; set; }
    }
}
