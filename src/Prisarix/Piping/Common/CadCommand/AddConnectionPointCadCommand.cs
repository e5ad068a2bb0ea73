/*
 * Adds a connection point to a selected twin stand pipe. Invoke takes only the first selected
 * object and stops unless it is an ITwinStandPipe with at least two stand pipes. It has the
 * service create the point in the twin's net, then adds the returned id to the twin's complex.
 * That last step is skipped when the id is null.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Heating;
using Prisarix.Piping.Common.CadContexMenu.AddConnectionPoint;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Utils.Point3d;
using Guard;

namespace Prisarix.Piping.Common.CadCommand;

[CadCommand]
public sealed class AddConnectionPointCadCommand : IAddConnectionPointCadCommand
{
    private readonly IHtTwinStandPipeService _htTwinStandPipeService;
    private readonly ICadOpenService _openService;

    public AddConnectionPointCadCommand(ICadOpenService openService,
                                        IHtTwinStandPipeService htTwinStandPipeService)
    {
        Guard.ThrowIf.Argument.IsNull(openService);
        Guard.ThrowIf.Argument.IsNull(htTwinStandPipeService);
        _openService = openService;
        _htTwinStandPipeService = htTwinStandPipeService;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "ADD_CONNECTION_POINT";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.SelectedAcadObject;

    public void Invoke()
    {
        IReadOnlyList<IAcadObject> objects = _openService.GetSelectedAcadObjects();
        // A null selection throws here; an empty one makes FirstOrDefault return null and the
        // command returns quietly.
        Guard.ThrowIf.Variable.IsNull(objects);
        var twinStandPipe = objects.FirstOrDefault() as ITwinStandPipe;
        if (twinStandPipe is null)
        {
            return;
        }

        List<ITbStandPipe> standPipes = twinStandPipe.StandPipes;

        //у двойного стояка должно быть 2 стояка.
        if (standPipes.Count < 2)
        {
            return;
        }

        // This is halfway between the first two area positions: (0,0,0) and (400,200,0) give
        // (200,100,0). Any further stand pipes in the list are ignored.
        Point3d elcutPoint = (standPipes[0].AreaPosition + standPipes[1].AreaPosition) / 2d;
        ObjectId connectionPoint = _htTwinStandPipeService.CreateConnectionPoint(twinStandPipe.Net, elcutPoint);
        if (connectionPoint.IsNull)
        {
            return;
        }

        twinStandPipe.AddObjectToComplex(connectionPoint);
    }
}
