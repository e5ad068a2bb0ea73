/*
 * Subclasses DataBaseCreator and passes OpsDbDocument as its document type.
 */
using Prisarix.Data;

namespace Prisarix.OPS;

public class OpsDbCreator : DataBaseCreator
{
    public OpsDbCreator()
        : base(typeof (OpsDbDocument))
    {
    }
}
