/*
 * Filters a read-only list of IRow values and returns another read-only list.
 */
using System.Collections.Generic;
using Prisarix.Utils;

namespace Prisarix.CAE.Report._Common
{
	public interface IRowsFilter
	{
		IReadOnlyList<IRow> FilterRows(IReadOnlyList<IRow> rows);
	}
}
