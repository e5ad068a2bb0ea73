/*
 * Keeps rows up to, but not including, the first one whose first cell equals the footer; with no
 * footer, all rows are kept.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Report._Common;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn.Reports.ShortCircuitCurrentReport
{
	public sealed class ElShortCircuitDocRowsFilter : IRowsFilter
	{
		public IReadOnlyList<IRow> FilterRows(IReadOnlyList<IRow> rows)
		{
			return rows.TakeWhile(row => row.Cells[0].Value != ElShortCircuitCurrentRecordsBuilder.Footer).ToList();
		}
	}
}
