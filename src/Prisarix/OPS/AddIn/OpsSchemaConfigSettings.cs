using Prisarix.CAE;
using Prisarix.OPS.AddIn.Reports.SchemaReport;
using Prisarix.SCS.Reports.SchemaReport;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn;

/// <summary>
/// Настройки(кэш) конфигурации схемы шс.
/// </summary>
[Component]
public sealed class OpsSchemaConfigSettings : CaeSchemaReportSettings<Reports.SchemaReport.SchemaCreator.OpsSchemaConfig>,
    IOpsSchemaConfigSettings
{ }
