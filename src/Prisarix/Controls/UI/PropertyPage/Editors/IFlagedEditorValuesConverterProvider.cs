/*
 * Returns the IFlagedEditorValuesConverter to use for a given property Type.
 */
using System;

namespace Prisarix.Controls.UI.PropertyPage.Editors
{
    public interface IFlagedEditorValuesConverterProvider
    {
        IFlagedEditorValuesConverter Provide(Type propertyType);
    }
}
