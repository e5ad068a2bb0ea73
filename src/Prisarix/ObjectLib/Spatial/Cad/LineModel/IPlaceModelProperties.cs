using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Cad.LineModel;

/// <summary>
/// Gives the object whose model properties a placed object shows (its tooltip and the building
/// model object made for it). Each product that places objects supplies its own.
/// </summary>
public interface IPlaceModelProperties
{
    /// <summary>
    /// The object behind the placed object at the place; null when the product knows none.
    /// </summary>
    object? Of(IPlaceable placeable, DbSpatialPlace place);

    /// <summary>
    /// The object behind one component of a placed object made of several components; null when
    /// the product knows none.
    /// </summary>
    object? Of(IPlaceable placeable, DbSpatialPlace place, BodyPiece piece);
}
