/*
 * Supplies object tooltips by opening the object in a fresh net. A missing object yields an empty
 * string, and so does any exception, which is logged first, so callers never receive an exception.
 */
using System;
using Prisarix.Acad.Net;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Acad.Module;

[Component]
public sealed class AcadObjectTooltipService : IAcadObjectTooltipService {
    private readonly IAcadNetFactory _acadNetFactory;

    public AcadObjectTooltipService(IAcadNetFactory acadNetFactory) {
        Guard.ThrowIf.Argument.IsNull(acadNetFactory);
        _acadNetFactory = acadNetFactory;
    }

    public string GetTooltip(GlobalId id, int selectionMarkIndex) {
        try {
            IAcadObject acadObject = _acadNetFactory.NewNet().OpenObject(id);
            return acadObject == null ? string.Empty : acadObject.GetObjectTooltip(selectionMarkIndex);
        }
        catch (Exception e) {
            ExceptionLogger.Log(e);
            return string.Empty;
        }
    }
}
