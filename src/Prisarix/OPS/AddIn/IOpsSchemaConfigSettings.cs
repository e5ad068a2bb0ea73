using Prisarix.OPS.AddIn.Reports.SchemaReport;
using Prisarix.SCS.Reports.SchemaReport;

namespace Prisarix.OPS.AddIn;

/// <summary>
/// Project cache of the configurations of the structural schema of the alarm system; GetDimension gives
/// the configuration the schema is drawn with.
/// </summary>
public interface IOpsSchemaConfigSettings : ISchemaReportSettingsT<Reports.SchemaReport.SchemaCreator.OpsSchemaConfig>
{
}
