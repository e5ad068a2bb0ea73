/*
 * Hands out a new view creator on every call: an element creator, built with a default argument,
 * for places, and a room creator for rooms.
 */
namespace Prisarix.ObjectLib.Spatial.Cad.LineModel;

using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using Prisarix.Utils;

[Component]
public sealed class ModelViewCreators : IModelViewCreators
{
    public IBuildingModelObjectViewCreator ForPlace() => new ElementModelDwgViewCreator(default);

    public IBuildingModelObjectViewCreator ForRoom() => new RoomModelDwgViewCreator();
}
