using Prisarix.Acad.BuildingModel;

namespace Prisarix.ObjectLib.Spatial.Cad.LineModel;

/// <summary>
/// Creators of the drawing views of the building model objects of plan items.
/// </summary>
public interface IModelViewCreators
{
    IBuildingModelObjectViewCreator ForPlace();

    IBuildingModelObjectViewCreator ForRoom();
}
