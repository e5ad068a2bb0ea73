/*
 * Turns a list of objects into UgoDataRow records; Supports reports whether a device id is
 * handled.
 */
using System.Collections.Generic;

using Prisarix.Acad;

namespace Prisarix.CAE.Report.UgoList;

public interface IUgoListCustomDataProvider
{
	IEnumerable<UgoDataRow> GetRecordsData(IList<IAcadObject> list);

	bool Supports(int deviceId);
}
