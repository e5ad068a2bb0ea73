/*
 * Contract that builds read-only light report records for an IAcadNet, given the
 * ElLightReportModes flags.
 */
using Prisarix.Acad;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Prisarix.Electrica.AddIn.Reports.LightReport
{
	public interface IElLightReportRecordsBuilder
	{
		ReadOnlyList<ElLightReportRecord> BuildRecords(IAcadNet net, ElLightReportModes modes);
	}
}
