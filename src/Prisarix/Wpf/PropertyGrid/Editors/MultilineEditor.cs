/*
 * Edits a property's text in a modal dialog, for two kinds of property-grid host: the Windows
 * Forms UITypeEditor path and the IModalEditor path. Both paths take the dialog caption from the
 * property's display name and call the one private Edit routine. Edit builds a new form each time,
 * with a multi-line text box and OK and Cancel buttons. It shows the form modally and disposes
 * every control when the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Prisarix.Kit.PropertyPage;

namespace Prisarix.Wpf.PropertyGrid.Editors
{
    /// <summary>
    /// Modal editor of a text property of several lines. The text is edited in a dialog; OK
    /// returns the new text, Cancel the old value.
    /// </summary>
    public sealed class MultilineEditor : UITypeEditor, IModalEditor
    {
        public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
        {
            return Edit(propertyDescriptor?.DisplayName, value);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return Edit(context?.PropertyDescriptor?.DisplayName, value);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes a Windows Forms property grid show an ellipsis button that opens
            // EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        private static object Edit(string caption, object value)
        {
            using (var form = new Form())
            using (var textBox = new TextBox())
            using (var buttons = new FlowLayoutPanel())
            using (var ok = new Button())
            using (var cancel = new Button())
            {
                form.Text = caption ?? string.Empty;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ClientSize = new System.Drawing.Size(480, 320);
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;

                textBox.Multiline = true;
                textBox.AcceptsReturn = true;
                textBox.AcceptsTab = true;
                textBox.ScrollBars = ScrollBars.Both;
                textBox.WordWrap = false;
                textBox.Dock = DockStyle.Fill;
                // A null value starts as empty text, and any other object is shown through
                // ToString, so a non-string value comes back as a string after OK.
                textBox.Text = value?.ToString() ?? string.Empty;

                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                buttons.FlowDirection = FlowDirection.RightToLeft;
                buttons.Dock = DockStyle.Bottom;
                buttons.AutoSize = true;
                // With right-to-left flow the first control added sits rightmost, so Cancel ends
                // up to the right of OK.
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);

                form.Controls.Add(textBox);
                form.Controls.Add(buttons);
                // Escape triggers Cancel, and since no AcceptButton is set, Enter types a new line
                // in the text box.
                form.CancelButton = cancel;

                // Cancelling or closing the window returns the original object unchanged, not its
                // string form.
                return form.ShowDialog() == DialogResult.OK ? textBox.Text : value;
            }
        }
    }
}
