/*
 * Lets a user edit a report column's format string in a ColumnFormatForm dialog shown on the
 * resolved dialog stack. Both EditValue overloads seed the form with the current value as text and
 * give it the column's data type. They return the form's format only when the dialog ends with OK,
 * and otherwise the original text. The property-grid overload serves several selected columns at
 * once, but only when they all share one data type.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform.FormExtension;
using Prisarix.Reflection;
using Prisarix.Utils;
using System.Windows.Forms;
using System;

namespace Prisarix.Studio
{
    public sealed class ColumnFormatEditor : UITypeEditor, IModalEditor
    {
        private readonly IDialogStack _dialogStack = CwPlatform.ResolveNotNull<IDialogStack>();

        #region IModalEditor Members

        public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
        {
            var letter = value?.ToString() ?? string.Empty;
            using (var form = new ColumnFormatForm())
            {
                form.Format = letter;
                // Returns null, not the old value, when the property's owner is not an item
                // object; the using block still disposes the form. The owner's Object must be a
                // ReportConfigColumnType, or the cast below throws.
                if (!(customTypeDescriptor.GetPropertyOwner(propertyDescriptor) is IItemObject item))
                    return null;
                form.Type = ((ReportConfigColumnType) item.Object).DataType;
                if (form.ShowDialogOnOwner(_dialogStack) == DialogResult.OK)
                    letter = form.Format;
            }

            return letter;
        }

        #endregion

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var letter = value?.ToString() ?? string.Empty;
            using (var form = new ColumnFormatForm())
            {
                form.Format = letter;
                var customTypeDescriptor = context.Instance as ICustomTypeDescriptor;
                var owners = ObjectTypeDescriptor.GetEditedObjects(customTypeDescriptor);
                if (owners.Count == 0)
                    return base.EditValue(context, provider, value);
                // The first edited column sets the data type, and any column with a different type
                // resets it to null and stops the loop. For example, two columns of the same type
                // keep that type, while a column of one type and a column of another end with
                // null, so the base editor handles the value.
                ReportDataType dataType = null;
                foreach (var owner in owners)
                {
                    if (dataType is null)
                        dataType = ((ReportConfigColumnType) owner).DataType;
                    else if (dataType != ((ReportConfigColumnType) owner).DataType)
                    {
                        dataType = null;
                        break;
                    }
                }

                if (dataType is null)
                    return base.EditValue(context, provider, value);
                form.Type = dataType;
                if (form.ShowDialogOnOwner(_dialogStack) == DialogResult.OK)
                    letter = form.Format;
            }

            return letter;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            var customTypeDescriptor = context.Instance as ICustomTypeDescriptor;
            var edited = ObjectTypeDescriptor.GetEditedObjects(customTypeDescriptor);
            // More than one edited object gives a drop-down style and a single one gives modal;
            // EditValue shows the same dialog in both cases.
            return edited.Count > 1 ? UITypeEditorEditStyle.DropDown : UITypeEditorEditStyle.Modal;
        }
    }
}
