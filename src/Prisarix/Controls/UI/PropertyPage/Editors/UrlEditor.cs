using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using Prisarix.Kit.PropertyPage;

namespace Prisarix.Controls.UI.PropertyPage.Editors
{
    /// <summary>
    /// Editor of a web link property: the text is typed in the grid, and the editor button opens
    /// the link in the default browser. The value is never changed by the button.
    /// </summary>
    public sealed class UrlEditor : UITypeEditor, IModalEditor
    {
        public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
        {
            Open(value);
            return value;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Open(value);
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Only absolute http and https links are opened; a link without a scheme is taken as http.
        /// </summary>
        private static void Open(object value)
        {
            var text = value?.ToString()?.Trim();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            if (!text.Contains("://"))
            {
                text = "http://" + text;
            }

            if (Uri.TryCreate(text, UriKind.Absolute, out var uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
            }
        }
    }
}
