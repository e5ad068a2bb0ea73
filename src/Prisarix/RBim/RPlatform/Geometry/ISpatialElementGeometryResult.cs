using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// GetSpatialElementGeometry
    /// </summary>
    public interface ISpatialElementGeometryResult
    {
        /// <summary>
        /// The solid enclosed by the space boundaries.
        /// </summary>
        ISolid GetSpatialElementGeometry();

        /// <summary>
        /// Tells which kind of element bounds the given face; the face should come from the solid
        /// of this same result.
        /// </summary>
        SpatialBoundaryElementType GetBoundaryElementType(IFace face, IRevitDocument document);
    }
    /// <summary>
    /// SpatialBoundaryElementType
    /// </summary>
    public enum SpatialBoundaryElementType
    {
        /// <summary>
        /// Numbering starts at 1, so a default zero value matches no member and can be told apart
        /// from a real result.
        /// </summary>
        Wall = 1,
        Ceiling = 2,
        Floor = 3,
        NotBounding = 4,
        /// <summary>
        /// A roof.
        /// </summary>
        Roof = 5,
        /// <summary>
        /// Any other bounding element, or one that could not be found.
        /// </summary>
        Other = 6
    }
}
