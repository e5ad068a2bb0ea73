/*
 * Returns a new OpsSchemaReport from every Create call, with no instance shared between calls.
 */
using Prisarix.Studio;
using Prisarix.Studio.Solution;

namespace Prisarix.OPS.Reports.SchemaReport
{
    class SchemaReportCreator : IObjectCreator
    {
        public object Create()
        {
            return new OpsSchemaReport();
        }
    }
}
