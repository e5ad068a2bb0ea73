/*
 * Keeps a list of column-info tables registered through AddTable, loads each one when the
 * component is activated, and opens a modal TableEditor over that list. The same list is handed to
 * the editor through the wizard interface, so edits made in the grid land in these table objects.
 * Every table is saved again after the dialog closes, however it was closed.
 */
using System.Collections.Generic;
using Prisarix.ModuleBase;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.CAE.Model.TableService
{
	[Component]
	public sealed class CaeTableViewService : CwComponent, ITableServiceWizard, ICaeTableViewService
	{
		private readonly IDialogStack _dialogStack;

		private readonly List<ICaeColumnInfoTable> _tables =
			new List<ICaeColumnInfoTable>();


		public CaeTableViewService(IDialogStack dialogStack)
		{
			Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
			_dialogStack = dialogStack;
		}

		public override void Activate()
		{
			// Only tables added before activation are loaded here; a table added later is not
			// loaded by this call.
			LoadTables();
		}


		public void AddTable(ICaeColumnInfoTable table)
		{
			_tables.Add(table);
		}



		public void ShowWizard()
		{
			using (var frm1 = new TableEditor(_tables, this))
			{
				frm1.ShowDialogOnOwner(_dialogStack);
			}
			// Runs after the form is disposed and whatever the dialog result was, so edits are
			// persisted even if the user never pressed the Save button.
			Save();
		}

		void ITableServiceWizard.LoadDefaultTable(ICaeColumnInfoTable table)
		{
			throw new System.NotImplementedException("Not implemented");
		}

		List<ICaeColumnInfoTable> ITableServiceWizard.TableList
		{
			// Returns the live field, so an editor adding to this list changes the set of tables
			// that LoadTables and Save walk over.
			get { return _tables; }
		}


		public void LoadTables()
		{
			foreach (var table in _tables)
			{
				table.Load();
			}
		}

		public void Save()
		{
			foreach (var table in _tables)
			{
				table.Save();
			}
		}
	}
}
