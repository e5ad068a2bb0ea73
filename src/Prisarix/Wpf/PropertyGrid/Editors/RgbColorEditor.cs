using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Prisarix.Kit.PropertyPage;

namespace Prisarix.Wpf.PropertyGrid.Editors
{
    /// <summary>
    /// Modal editor of a <see cref="CwColor"/> property: the red, green and blue parts are picked in
    /// the colour dialog and the alpha of the old value is kept. Cancel returns the old value.
    /// </summary>
    public sealed class RgbColorEditor : UITypeEditor, IModalEditor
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
            return Edit(value, keepAlpha: true);
        }

        /// <summary>
        /// Picks the colour in the colour dialog, starting at the old one; the alpha of the old value is kept or the
        /// dialog's (opaque) one taken. Cancel returns the old value.
        /// </summary>
        internal static object Edit(object value, bool keepAlpha)
        {
            var old = value is CwColor color ? color : CwColor.None;
            using (var dialog = new ColorDialog())
            {
                dialog.FullOpen = true;
                dialog.AnyColor = true;
                dialog.Color = System.Drawing.Color.FromArgb(old.R, old.G, old.B);
                if (dialog.ShowDialog() != DialogResult.OK)
                    return value;

                var picked = dialog.Color;
                return new CwColor(keepAlpha ? old.A : picked.A, picked.R, picked.G, picked.B);
            }
        }
    }
}
