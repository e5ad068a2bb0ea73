using Prisarix.SCS.Reports.SchemaGenerator;
using Prisarix.SCS.Reports.SchemaReport;

namespace Prisarix.SCS
{
    /// <summary>
    /// The dimension settings of the SCS structure schema: a report settings service (loaded and
    /// saved with the project services) whose GetDimension gives the SchemaDimensions.
    /// </summary>
    public interface ISchemaDimensionsSettings : ISchemaReportSettingsT<SchemaDimensions>
    {
    }
}
