/*
 * Passes the AcId of the first selected object, wrapped in a one-element array, to
 * CopyLightingParams on the static KiCalcLightService. An empty list or a null service makes the
 * call do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.ObjectLib.ESN.ElContours;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.CopyLightParams;

public sealed class CopyLightParamsAction
{
    public void Invoke(
        IReadOnlyList<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        var obj = objects.FirstOrDefault();

        if (obj is null)
        {
            return;
        }

        var objectId = new[] { obj.AcId };

        ElRoomExtension
            .KiCalcLightService?
            .CopyLightingParams(objectId);
    }
}
