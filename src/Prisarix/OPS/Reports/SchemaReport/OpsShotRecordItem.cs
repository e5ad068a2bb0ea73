/*
 * Wraps a bus device in the OpsObjectWrapper base; the parameterless constructor passes null to
 * the base instead of a device.
 */
using Prisarix.SCS;

namespace Prisarix.OPS.Reports.SchemaReport
{
    internal sealed class OpsShotRecordItem : OpsObjectWrapper
    {
        public OpsShotRecordItem() : base(null)
        {
        }

        public OpsShotRecordItem(IBusDevice device)
            : base(device)
        {
        }
    }
}
