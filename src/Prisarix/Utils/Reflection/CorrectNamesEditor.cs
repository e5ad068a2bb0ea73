using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Kit.PropertyPage;

namespace Prisarix.Utils.Reflection;

/// <summary>
/// Modal editor of a name that the CAD side stores as a table name (a layer, a style): the name is
/// typed in a dialog and comes back trimmed and without the characters such names may not hold.
/// OK returns the corrected name, Cancel the old value.
/// </summary>
public sealed class CorrectNamesEditor : UITypeEditor, IModalEditor
{
    /// <summary>
    /// Characters that a CAD table name may not contain.
    /// </summary>
    private static readonly char[] ForbiddenChars = { '<', '>', '/', '\\', '"', ':', ';', '?', '*', '|', ',', '=', '`' };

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
        return UITypeEditorEditStyle.Modal;
    }

    /// <summary>
    /// Removes the forbidden characters and the spaces around the name; for example " A<1> " gives "A1".
    /// </summary>
    public static string CorrectName(string name)
    {
        if (name == null)
            return null;

        return new string(name.Where(c => !ForbiddenChars.Contains(c) && !char.IsControl(c)).ToArray()).Trim();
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
            form.ClientSize = new System.Drawing.Size(360, 70);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;

            textBox.Dock = DockStyle.Top;
            textBox.Text = value?.ToString() ?? string.Empty;

            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Dock = DockStyle.Bottom;
            buttons.AutoSize = true;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            form.Controls.Add(textBox);
            form.Controls.Add(buttons);
            form.AcceptButton = ok;
            form.CancelButton = cancel;

            if (form.ShowDialog() != DialogResult.OK)
                return value;

            var corrected = CorrectName(textBox.Text);
            // A name made only of forbidden characters is no name: the old value is kept.
            return string.IsNullOrEmpty(corrected) ? value : corrected;
        }
    }
}
