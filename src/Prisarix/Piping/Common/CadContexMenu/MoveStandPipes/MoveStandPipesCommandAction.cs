/*
 * Forwards a selection to the stand-pipe service by passing the AcId of the first selected object
 * only; any further objects are ignored.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Piping.Common.Module;

namespace Prisarix.Piping.Common.CadContexMenu.MoveStandPipes;

/// <summary>
/// Действие по перемещению стояков.
/// </summary>
public sealed class MoveStandPipesCommandAction
{
    private readonly IMoveStandPipesService _service;

    /// <summary>
    /// Конструктор.
    /// </summary>
    public MoveStandPipesCommandAction(IMoveStandPipesService service)
    {
        Guard.ThrowIf.Argument.IsNull(service, nameof(service));

        _service = service;
    }

    /// <summary>
    /// Запускает действие для переданных AcadObject-ов.
    /// </summary>
    /// <param name="objects">AcadObject-ы.</param>
    public void Invoke(IReadOnlyList<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));
        
        // FirstOrDefault gives null both for an empty list and for a list whose first element is
        // null.
        var acadObject = objects.FirstOrDefault();
        
        // In either null case the method returns without calling the service, so nothing is moved.
        if (acadObject == null) return;

        _service.MoveStandPipes(acadObject.AcId);
    }
}
