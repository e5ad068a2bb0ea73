/*
 * Exposes a settable schema report type, which is either FULL or SHORT.
 */
using Prisarix.OPS.Reports.SchemaReport;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

public interface IOpsSchemaConfig
{
    OpsSchemaReportType ReportType { get; set; }
}
