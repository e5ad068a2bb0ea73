/*
 * Column-info table that also reports which OPS table kind it is.
 */
#nullable enable
using Prisarix.CAE.Model.TableService;

namespace Prisarix.OPS.GostTable;

public interface IOpsTable : ICaeColumnInfoTable
{
	OpsTableEnum TableType { get; }
}
