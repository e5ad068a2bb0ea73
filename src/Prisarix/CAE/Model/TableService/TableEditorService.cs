/*
 * Opens a TableEditor for a caller-supplied table list and wizard as a modal dialog owned through
 * the dialog stack. The form is disposed when the method returns, and the dialog result is not
 * used.
 */
using System.Collections.Generic;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.CAE.Model.TableService
{
	[Component]
	public class TableEditorService : ITableEditorService
	{
		private readonly IDialogStack _dialogStack;

		public TableEditorService(IDialogStack dialogStack)
		{
			Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
			_dialogStack = dialogStack;
		}

		public void EditTable(List<ICaeColumnInfoTable> tableList, ITableServiceWizard tableServiceWizard,bool closeOnSave)
		{
			// With closeOnSave false, pressing Save keeps the form open, so the call returns only
			// once the window itself is closed.
			using var frm1 = new TableEditor(tableList, tableServiceWizard,closeOnSave);
			frm1.ShowDialogOnOwner(_dialogStack);
		}
	}
}
