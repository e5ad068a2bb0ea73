using System;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Kit.PropertyPage;

namespace Prisarix.Wpf.PropertyGrid.Editors
{
    /// <summary>
    /// Modal editor of a <see cref="CwColor"/> property: the colour is picked in the colour dialog and
    /// comes back opaque, as the dialog picks it. Cancel returns the old value.
    /// </summary>
    public sealed class ColorEditor : UITypeEditor, IModalEditor
    {
        public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
        {
            return Edit(value);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return Edit(value);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        private static object Edit(object value)
        {
            return RgbColorEditor.Edit(value, keepAlpha: false);
        }
    }
}
