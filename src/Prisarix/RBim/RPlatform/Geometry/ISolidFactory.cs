using System.Collections.Generic;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Solid factory
    /// </summary>
    public interface ISolidFactory
    {
        /// <summary>
        /// Create revolved geometry
        /// </summary>
        /// <param name="coordinateSystem">Coordinate system</param>
        /// <param name="curveLoops">Curve loops</param>
        /// <param name="first">
        /// First angle
        /// </param>
        /// <param name="second">
        /// Second angle
        /// </param>
        /// <returns>
        /// Solid
        /// </returns>
        ISolid CreateRevolvedGeometry(CoordinateSystem3D coordinateSystem, IEnumerable<ICurveLoop> curveLoops, Angle first, Angle second);
        /// <summary>
        /// Create revolved geometry
        /// </summary>
        /// <param name="coordinateSystem">Coordinate system</param>
        /// <param name="curveLoops">The curve loops</param>
        /// <param name="first">
        /// First angle
        /// </param>
        /// <param name="second">
        /// Second angle
        /// </param>
        /// <param name="solidOptions">Solid options</param>
        /// <returns>
        /// Solid
        /// </returns>
        ISolid CreateRevolvedGeometry(CoordinateSystem3D coordinateSystem, IEnumerable<ICurveLoop> curveLoops, Angle first, Angle second, ISolidOptions solidOptions);
        /// <summary>
        /// Create extrusion geometry
        /// </summary>
        /// <param name="curveLoops">The curve loops.</param>
        /// <param name="direction">The direction</param>
        /// <param name="length">Length</param>
        /// <returns>
        /// Solid
        /// </returns>
        ISolid CreateExtrusionGeometry(IEnumerable<ICurveLoop> curveLoops, Vector3D direction, Distance length);
        /// <summary>
        /// Create extrusion geometry
        /// </summary>
        /// <param name="curveLoops">The curve loops.</param>
        /// <param name="direction">The direction</param>
        /// <param name="length">Length</param>
        /// <param name="solidOptions">Solid options</param>
        /// <returns>
        /// Solid
        /// </returns>
        ISolid CreateExtrusionGeometry(IEnumerable<ICurveLoop> curveLoops, Vector3D direction, Distance length, ISolidOptions solidOptions);
        /// <summary>
        /// Create blend geometry
        /// </summary>
        /// <param name="firstLoop">First curve loop</param>
        /// <param name="secondLoop">Second curve loop</param>
        /// <param name="solidOptions">Solid options</param>
        /// <returns>
        /// Solid
        /// </returns>
        ISolid CreateBlendGeometry(ICurveLoop firstLoop, ICurveLoop secondLoop, ISolidOptions solidOptions = null);
    
        /// <summary>
        /// Wraps a geometry object as a solid; call IsSuitable first, since not every geometry
        /// object is a solid.
        /// </summary>
        ISolid Get(IGeometryObject geometryObject);

        /// <summary>
        ///     Checks if supplied shape is suitable for the factory
        /// </summary>
        /// <param name="geometryObject">Geometry object</param>
        /// <returns>
        ///     True if supplied shape is suitable for the factory
        /// </returns>
        bool IsSuitable(IGeometryObject geometryObject);
    }


    /// <summary>
    /// Builds solid options for the solid factory methods that take an ISolidOptions argument.
    /// </summary>
    public interface ISolidOptionsFactory
    {
        /// <summary>
        /// Both ids are applied to the solid created with these options; one gives the material,
        /// the other the graphics style.
        /// </summary>
        ISolidOptions Create(RevitElementId materialId, RevitElementId graphicsStyleId);
    }
}
