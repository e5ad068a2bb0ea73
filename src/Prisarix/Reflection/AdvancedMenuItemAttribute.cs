using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Platform;
using Prisarix.Studio.Tree;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Extra actions of a property, shown in the property grid as a menu beside the value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public abstract class AdvancedMenuItemAttribute : Attribute
    {
        /// <summary>
        /// Image of the menu button.
        /// </summary>
        public virtual Enum MenuImage => Images.AdvancedOptions;

        /// <summary>
        /// Menu commands for the property of the given instance.
        /// </summary>
        public abstract IEnumerable<ContextMenuCommandItem> GetMenuItems(PropertyDescriptor property, object instance);
    }
}
