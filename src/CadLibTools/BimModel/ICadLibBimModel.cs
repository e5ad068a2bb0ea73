using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;

namespace CadLibTools.BimModel;

/// <summary>
/// Links the objects written into a CAD library database to its BIM structure.
/// </summary>
public interface ICadLibBimModel
{
    /// <summary>
    /// Links the object to the building, floor and system chosen for the model floor it stands on.
    /// </summary>
    void SetObjectConnectionToBimModel(IBuildingModelObject modelObject, ICwCadLibObject cadLibObject);

    /// <summary>
    /// Links the object to the catalog; an empty name links nothing.
    /// </summary>
    void SetObjectCatalogToBimModel(ICwCadLibObject cadLibObject, string catalogName);

    /// <summary>
    /// Links the object to the grid; a negative id links nothing.
    /// </summary>
    void SetObjectGridToBimModel(ICwCadLibObject cadLibObject, int gridId);
}
