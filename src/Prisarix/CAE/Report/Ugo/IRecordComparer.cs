/*
 * Checks whether a SameObjectRecord list holds an entry matching a database id and an ugoName.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.Report.Ugo;

public interface IRecordComparer
{
	bool IsContains(IReadOnlyList<SameObjectRecord> objects, int dbId, string ugoName);
}
