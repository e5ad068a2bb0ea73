/*
 * Runs a light calculation on the selected objects, sending one contour to the single-object
 * calculation and several contours to the multi-object one. Objects that are not contours are
 * dropped, and nothing is called when no contour remains.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.ElContours;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.CalcLight;

public sealed class CalcLightCommandAction
{
    private readonly ILightCalcService _lightCalcService;

    public CalcLightCommandAction(ILightCalcService lightCalcService)
    {
        Guard.ThrowIf.Argument.IsNull(lightCalcService);
        _lightCalcService = lightCalcService;
    }

    /// <summary>
    /// Only a one-object selection takes the CalcLight path; any other count, zero included, is
    /// filtered into a list, so three objects holding two contours call CalcLightMulti with those
    /// two.
    /// </summary>
    public void Invoke(IReadOnlyList<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        if (objects.Count == 1)
        {
            if (objects[0] is IAcadContour contour)
            {
                _lightCalcService.CalcLight(contour);
            }

            return;
        }

        List<IAcadContour> list = new List<IAcadContour>(objects.Count);
        foreach (IAcadObject acadObject in objects)
        {
            if (acadObject is IAcadContour item)
            {
                list.Add(item);
            }
        }

        if (list.IsEmpty())
        {
            return;
        }

        _lightCalcService.CalcLightMulti(list.ToReadOnly());
    }
}
