/*
 * Table service that returns tables by OPS table kind and opens the table editor.
 */
#nullable enable
using Prisarix.CAE.Model.TableService;

namespace Prisarix.OPS.GostTable;

public interface IOpsTableService : ITableServiceWizard
{
	ICaeColumnInfoTable GetTable(OpsTableEnum tableId);
	void ShowTableEditor();
}
