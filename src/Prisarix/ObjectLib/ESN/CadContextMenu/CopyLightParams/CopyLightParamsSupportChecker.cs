/*
 * Decides whether lighting parameters can be copied. The selection must be exactly one
 * IRoomContour whose ILpmArea extension carries LumRoomData with a positive LightingDbId.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.CopyLightParams;

public sealed class CopyLightParamsSupportChecker
{
    public bool Support(
        ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        if (objects.Count != 1)
        {
            return false;
        }

        if (objects.FirstOrDefault() is not IRoomContour obj)
        {
            return false;
        }

        ScsLumRoomData data = obj
                             .GetExtension<ILpmArea>()
                            ?.LumRoomData;

        // False when the extension or its LumRoomData is null, or when LightingDbId is 0 or
        // negative.
        return data is
        {
            LightingDbId: > 0
        };
    }
}
