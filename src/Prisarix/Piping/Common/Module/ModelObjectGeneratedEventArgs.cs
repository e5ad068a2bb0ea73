/*
 * Event data that ties an original CAD object to the building model DWG view made from it and its
 * floor number. Only FloorNumber can be changed after construction.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;

namespace Prisarix.Piping.Common.Module;

public sealed class ModelObjectGeneratedEventArgs : EventArgs
{
    public ModelObjectGeneratedEventArgs(IAcadObject originalObject,
        IBuildingModelObjectDwgView modelObjectDwg, int floorNumber)
    {
        ModelObjectDwg = modelObjectDwg;
        OriginalObject = originalObject;
        FloorNumber = floorNumber;
    }

    public IAcadObject OriginalObject { get; private set; }
    public IBuildingModelObjectDwgView ModelObjectDwg { get; private set; }

    public int FloorNumber { get; set; }
}
