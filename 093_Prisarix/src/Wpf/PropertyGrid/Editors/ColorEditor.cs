using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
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
            using (var dialog = new ColorDialog())
            {
                dialog.FullOpen = true;
                dialog.AnyColor = true;
                if (value is CwColor old)
                    dialog.Color = System.Drawing.Color.FromArgb(old.R, old.G, old.B);
                if (dialog.ShowDialog() != DialogResult.OK)
                    return value;

                var picked = dialog.Color;
                return new CwColor(picked.A, picked.R, picked.G, picked.B);
            }
        }
    }
}
