/*
 * Lets the compose framework delete contact groups and train-serve items, and only when the
 * object's main owner is a bus box. Bus boxes are the root objects this composer supports.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Composer;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;

namespace Prisarix.OPS.Composers;

[ Composer ]
internal sealed class OpsBoxComposer ( ) : OpsComposeBase
{
    protected override bool CheckDeleteObj ( IAcadObject obj )
    {
        // Only these two kinds pass this delete check; any other object fails it, including the
        // box itself.
        return obj is IOpsBoxContactGroup or IOpsBoxTrainServeItem;
    }

    public override bool DeleteDevice ( IAcadObject obj )
    {
        if ( obj.MainOwner is not IOpsBusBox )
        {
            return false;
        }

        return DeleteObject ( obj );
    }
    protected override bool IsSupportingRootObject ( IAcadObject obj )
    {
        return obj is IOpsBusBox ;
    }
}
