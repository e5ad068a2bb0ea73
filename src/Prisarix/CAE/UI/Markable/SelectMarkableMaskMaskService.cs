/*
 * Shows a modal mask editor for a type and its current mask. Select returns the edited mask on OK
 * and the incoming mask otherwise. IsShowDialogResultOk reports the outcome as a bool and
 * overwrites the ref mask only on OK, so a cancelled edit leaves the caller's value untouched.
 */
using System;
using System.Windows.Forms;
using Prisarix.CAE.Model.Markable;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.CAE.UI.Markable
{
	[Component]
	public class SelectMarkableMaskMaskService : ISelectMarkableMaskService
	{
		private readonly IDialogStack _formStack;

		public SelectMarkableMaskMaskService(IDialogStack formStack)
		{
			Guard.ThrowIf.Argument.IsNull(formStack, nameof(formStack));
			_formStack = formStack;
		}

		public object? Select(Type type, string? mask)
		{
			using var editorForm = new MarkableMaskEditorForm();
			editorForm.SetData(type, mask);
			var dialog = editorForm.ShowDialogOnOwner(_formStack);
			if (dialog != DialogResult.OK)
				return mask;

			return editorForm.Mask;
		}

		public bool IsShowDialogResultOk(Type type, ref string? mask)
		{
			using var editorForm = new MarkableMaskEditorForm();
			editorForm.SetData(type, mask);
			var dialog = editorForm.ShowDialogOnOwner(_formStack);
			if (dialog != DialogResult.OK)
				return false;

			mask = editorForm.Mask;

			return true;

		}
	}
}
