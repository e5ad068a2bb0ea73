/*
 * Moves objects to a wall by passing only their AcId values to the jigger tools' MoveToWall.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Module;
using Prisarix.Acad.ObjectsStuff;

namespace Prisarix.Acad.CadContextMenu.Commands.MoveAcadNodeToWall;

public sealed class MoveAcadNodeToWallCommandAction
{
    #region Fields

    private readonly IWallsRouterJiggerTools _wallsRouterJigger;

    #endregion

    #region Interface Implementations

    #region {Ctor}

    public MoveAcadNodeToWallCommandAction(IWallsRouterJiggerTools wallsRouterJigger)
    {
        Guard.ThrowIf.Argument.IsNull(wallsRouterJigger);

        _wallsRouterJigger = wallsRouterJigger;
    }

    #endregion

    #endregion

    public void Invoke(IReadOnlyList<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        // The ids form a deferred Select, so they are read from objects only when MoveToWall
        // enumerates them. An empty list passes an empty sequence.
        _wallsRouterJigger.MoveToWall(objects.Select(o => o.AcId));
    }
}
