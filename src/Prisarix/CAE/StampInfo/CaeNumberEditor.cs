/*
 * Property-grid modal editor that edits a number string through the markable mask dialog, which is
 * chosen by the type of the object being edited. The IModalEditor overload works from a single
 * property owner. The UITypeEditor overload looks at all edited objects and opens the dialog only
 * when they share one exact type. The current value is passed to the dialog as a string by ref,
 * and the edited text is returned only when the dialog reports OK.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.CAE.UI.Markable;
using Prisarix.Kit.PropertyPage;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.CAE.StampInfo
{
    public sealed class CaeNumberEditor : UITypeEditor, IModalEditor
    {
        public CaeNumberEditor() : this(CwPlatform.ResolveNotNull<ISelectMarkableMaskService>())
        {
        }

        public CaeNumberEditor(ISelectMarkableMaskService markableMaskService)
        {
            Guard.ThrowIf.Argument.IsNull(markableMaskService, nameof(markableMaskService));
            _markableMaskService = markableMaskService;
        }

        public object EditValue(ICustomTypeDescriptor customTypeDescriptor,
                                PropertyDescriptor propertyDescriptor, object value)
        {
            var owner = customTypeDescriptor.GetPropertyOwner(propertyDescriptor);
            // Owners that are not IItemObject give null, not the original value.
            if (!(owner is IItemObject itemOwner))
            {
                return null;
            }

            var editedObj = itemOwner.Object;
            var resultNumber = string.Empty;
            if (value != null)
            {
                resultNumber = value.ToString();
            }

            if (!_markableMaskService.IsShowDialogResultOk(editedObj.GetType(), ref resultNumber))
            {
                // On cancel, the original value object is returned unchanged rather than its
                // string form.
                return value;
            }

            return resultNumber;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var editedObjects = ObjectTypeDescriptor.GetEditedObjects(context.Instance as ICustomTypeDescriptor);

            // With no edited objects, the base editor is used, and it returns the value unchanged.
            if (editedObjects.Count == 0)
            {
                return base.EditValue(context, provider, value);
            }

            var resultNumber = string.Empty;
            if (value != null)
            {
                resultNumber = value.ToString();
            }

            Type editedObjType = null;
            // Two objects of type A give A. A and B, including a subclass of A, reset the type to
            // null and stop, so a mixed selection gets no dialog.
            foreach (var editedObj in editedObjects)
            {
                if (editedObjType == null)
                {
                    editedObjType = editedObj.GetType();
                    continue;
                }

                if (editedObjType != editedObj.GetType())
                {
                    editedObjType = null;
                    break;
                }
            }

            if (editedObjType == null)
            {
                return base.EditValue(context, provider, value);
            }

            if (!_markableMaskService.IsShowDialogResultOk(editedObjType, ref resultNumber))
            {
                // On cancel the base editor result, the unchanged value, is returned.
                return base.EditValue(context, provider, value);
            }

            return resultNumber;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        private readonly ISelectMarkableMaskService _markableMaskService;
    }
}
