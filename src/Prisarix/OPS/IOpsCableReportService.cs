/*
 * Cable report contract. BuildCableReport groups cable records by bus device for one link type.
 * CreateReportForController produces the report for one device from its records, using the given
 * marker filters and link type.
 */
using System.Collections.Generic;
using Prisarix.CAE.Model.Markers;
using Prisarix.OPS.Db.Enums;
using Prisarix.SCS;

namespace Prisarix.OPS;

public interface IOpsCableReportService
{
	Dictionary<IBusDevice, List<OpsCableRecordRec>> BuildCableReport(OpsLinkTypeEnum socketType);
	void CreateReportForController(IBusDevice device, List<OpsCableRecordRec> busDeviceRecords, bool setSocketType, IMarkersFiltersInfo specFiltersInfo, OpsLinkTypeEnum socketType = default);
}
