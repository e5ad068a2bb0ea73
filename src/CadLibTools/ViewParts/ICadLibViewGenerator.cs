using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Utils.Point3d;

namespace CadLibTools.ViewParts;

/// <summary>
/// Builds the view geometry of model objects in a CAD library database.
/// </summary>
internal interface ICadLibViewGenerator
{
    /// <summary>
    /// Builds the views of the object's view parts and attaches them to the database object.
    /// </summary>
    void GenerateView(IBuildingModelObject modelObj, ICwCadLibObject cadLibObject, ICwCadLibDatabase database);

    /// <summary>
    /// Sets the frame the views are placed in.
    /// </summary>
    void SetModelTransformationMatrix(Point3d pos, Point3d axisX, Point3d axisY, Point3d axisZ);
}
