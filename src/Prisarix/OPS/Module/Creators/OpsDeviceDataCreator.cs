/*
 * Fills an object's UGO device data once: if the value is empty, it stores the result of
 * SelectUgoOpsDeviceData and saves the object.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Extensions;
using Prisarix.OPS.Interfaces;

namespace Prisarix.OPS.Module.Creators;

internal sealed class OpsDeviceDataCreator : IDeviceCreator
{
    
    public void Create ( IAcadObject obj )
    {

        if ( obj is not IContainUgoName containUgoName )
        {
            return;
        }

        if ( !containUgoName.UgoOpsDeviceData.IsEmpty () )
        {
            return;
        }
        // The as cast yields null when the selected value is not a string.
        containUgoName.UgoOpsDeviceData = containUgoName.SelectUgoOpsDeviceData() as string;
        obj.SaveMe();
    }
}
