using System.Collections.Immutable;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.Spatial.Cad.Objects;

/// <summary>
/// The building model objects that stand for the plan items under an owner.
/// </summary>
public interface IPlanModelObjects
{
    ImmutableArray<IBuildingModelObject> Of(IAcadObject owner, Point3d basePoint);
}
