/*
 * Decides whether a light-calculation command applies to a selection: it must be non-empty, may
 * hold several objects only when the service supports multiple, and every object must pass the
 * service's CanCalcLight.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.ElContours;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.CalcLight;

public sealed class CalcLightCommandSupportChecker
{
    private readonly ILightCalcService _lightCalcService;

    public CalcLightCommandSupportChecker(ILightCalcService lightCalcService)
    {
        Guard.ThrowIf.Argument.IsNull(lightCalcService);
        _lightCalcService = lightCalcService;
    }

    public bool Support(IReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        if (objects.Count == 0)
        {
            return false;
        }

        // For example, two selected contours with SupportsMultiple false return false before any
        // object is checked.
        if (objects.Count > 1 && !_lightCalcService.SupportsMultiple)
        {
            return false;
        }

        // Objects that are not contours reach CanCalcLight as null, so whether they pass is left
        // to the service.
        return objects.All(o => _lightCalcService.CanCalcLight(o as IAcadContour));
    }
}
