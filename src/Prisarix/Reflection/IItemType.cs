using System;
using System.Collections.Generic;
using System.ComponentModel;

using Prisarix.Studio.Tree;
using System.CodeDom;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Reflected type whose children are its item properties.
    /// </summary>
    public interface IItemType : IItemComposite, INotifyPropertyChanged
    {
        object CreateInstance();

        object Editor { get; set; }

        /// <summary>
        /// Whether values of the given type can be assigned to this item type.
        /// </summary>
        bool IsTypeAssignableFrom(Type type);

        List<IItemProperty> ItemPropertes { get; }

        Type Type { get; }

        TypeConverter TypeConverter { get; set; }

        /// <summary>
        /// Orders category names in the grid.
        /// </summary>
        Comparison<string> CategoryComparison { get; }

        /// <summary>
        /// The described type is marked obsolete and is kept only to read old data.
        /// </summary>
        bool IsObsolete { get; }
    }
    
}
