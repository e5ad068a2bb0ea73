/*
 * Attaches a new serve-trains container to each bus box passed in, building it in the box's net
 * and on its paper. Nothing is added when the factory returns null.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;

namespace Prisarix.OPS.Module.Creators;

// When a new OPS-box is inserted on the plan/drawing
internal sealed class OpsBoxCreator : IDeviceCreator
{
    public void Create ( IAcadObject obj )
    {
        if ( obj is not IOpsBusBox opsBusBox )
        {
            return;
        }

        IOpsBoxServeTrainsContainer? serveTrains = OpsModelFactory.CreateDo<IOpsBoxServeTrainsContainer> ( opsBusBox.Net, opsBusBox.AcId.paperId );
        if (serveTrains is null )
        {
            return;
        }

        opsBusBox.AddChild ( serveTrains );
    }
}
