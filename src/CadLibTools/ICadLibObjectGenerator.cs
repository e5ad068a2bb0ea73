using CadLibTools.BimModel;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Utils.Point3d;

namespace CadLibTools;

/// <summary>
/// Writes model objects into a CAD library database: each object with its properties, its BIM
/// links and its view geometry. The setters are called once before the objects are generated.
/// </summary>
public interface ICadLibObjectGenerator
{
    /// <summary>
    /// Sets the frame the views are placed in and the grid the objects are linked to.
    /// </summary>
    void SetModelTransformationMatrix(Point3d pos, Point3d axisX, Point3d axisY, Point3d axisZ, int gridId);

    /// <summary>
    /// Sets the BIM model that links the objects to buildings, floors, systems and catalogs.
    /// </summary>
    void SetBimModel(ICadLibBimModel bimModel);

    /// <summary>
    /// Sets the category the objects are added under.
    /// </summary>
    void SetObjectCategoryName(string systemName);

    /// <summary>
    /// Sets the catalog the objects are linked to.
    /// </summary>
    void SetObjectCatalogName(string catalogName);

    /// <summary>
    /// Creates the database object for one model object.
    /// </summary>
    void GenerateCadLibObject(IBuildingModelObject modelObj, IAcadNet net, ICwCadLibDatabase cadLibDatabase);
}
