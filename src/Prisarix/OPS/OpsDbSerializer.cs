/*
 * Subclasses DataBaseSerializer and passes OpsDbDocument as its document type.
 */
using Prisarix.Data;

namespace Prisarix.OPS;

public class OpsDbSerializer : DataBaseSerializer
{
    public OpsDbSerializer()
        : base(typeof (OpsDbDocument))
    {
    }
}
