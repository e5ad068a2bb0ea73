/*
 * Two-way conversion between a property value and a sequence of ICheckableItem entries. Both
 * directions take the property's Type.
 */
using System;
using System.Collections.Generic;
using Prisarix.Kit.CheckableItem;

namespace Prisarix.Controls.UI.PropertyPage.Editors
{
    public interface IFlagedEditorValuesConverter
    {
        object Convert(Type propertyType, IEnumerable<ICheckableItem> items);

        IEnumerable<ICheckableItem> Convert(Type propertyType, object value);
    }
}
