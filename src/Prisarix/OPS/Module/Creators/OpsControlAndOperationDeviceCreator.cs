/*
 * For control and operation devices, calls OpsDeviceCreator.AddInputLink with true. The
 * short-circuit protection creator calls the same helper with false.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Module.Creators;

internal sealed class OpsControlAndOperationDeviceCreator : IDeviceCreator
{
    
    public void Create ( IAcadObject obj )
    {
        if ( obj is not IOpsControlAndOperationDevice opsControlDevice )
        {
            return;
        }

        OpsDeviceCreator.AddInputLink ( opsControlDevice ,true );
    }
}
