using Prisarix.SCS.Reports.SchemaGenerator;
using Prisarix.SCS.Reports;
using Prisarix.SCS.Reports.SchemaReport;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    /// <summary>
    /// Предоставляет доступ к значениям настроек схем СКС
    /// </summary>
    [Component]
    public sealed class SchemaDimensionsSettings
        : CaeSchemaReportSettings<SchemaDimensions>, ISchemaDimensionsSettings
    {

    }
}
