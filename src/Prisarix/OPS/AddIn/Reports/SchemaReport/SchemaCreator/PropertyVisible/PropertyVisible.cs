/*
 * Property-visibility filter that shows a property only when the schema configuration's report
 * type is FULL. The config is required at construction and is read on each Visible check.
 */
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Reports.SchemaReport;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator.PropertyVisible;

public class PropertyVisible
{
    public sealed class IsReportTypeFull : IFilterPropertyProvider
    {
        private readonly IOpsSchemaConfig _config;

        public IsReportTypeFull(IOpsSchemaConfig config)
        {
            Guard.ThrowIf.Argument.IsNull(config, nameof(config));
            _config = config;
        }

        public bool Visible
        {
            get => _config.ReportType == OpsSchemaReportType.FULL;
        }
    }
}
