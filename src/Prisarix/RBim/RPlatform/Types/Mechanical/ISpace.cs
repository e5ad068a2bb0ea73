using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RBim.RPlatform.Types.Common;
using Prisarix.ValueObjects.Common;
using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.Types.Mechanical
{
    /// <summary>
    /// Revit Space
    /// </summary>
    public interface ISpace : ISpatialElement, ITypedRevitElement
    {
        /// <summary>
        ///     The working plane on which the lighting design will be performed.
        /// </summary>
        Distance LightingCalculationWorkingPlane { get; set; }

        /// <summary>
        /// Outline vertices of the space at the given height above its level; the application is
        /// needed for the host calculation.
        /// </summary>
        IEnumerable<Position3D> GetVertices(IRevitApplication application, Distance level);
        /// <summary>
        /// Floor area of the space at the given height, taken from the same outline as GetVertices.
        /// </summary>
        Square GetArea(IRevitApplication application, Distance level);
        /// <summary>
        /// Determines whether a point in xy-space is located inside a space.
        /// Evaluates whether the given uv Point is bounded by this space. Projection of geometry on space top and bottom closings is ignored.
        /// </summary>
        /// <param name="position">test point</param>
        /// <returns>whether position is inside space</returns>
        bool IsPointInside(Position3D position);
        /// <summary>
        ///     Gets collection of elements inside this spatial element.
        /// </summary>
        /// <param name="categoryIds">category ids</param>
        /// <returns>related family instances collection</returns>
        IEnumerable<IRevitFamilyInstance> GetFamilyInstances(IReadOnlyCollection<RevitElementId> categoryIds);

        /// <summary>
        /// Elements inside the space that are placed from the given family symbol.
        /// </summary>
        IEnumerable<IRevitFamilyInstance> GetFamilyInstances(IRevitFamilySymbol symbol);

        /// <summary>
        /// Planar face of the space at the given height; the level is a Distance, not a level
        /// element.
        /// </summary>
        IPlanarFace GetFaceOnLevel(Distance level, IRevitApplication application);

        /// <summary>
        /// Reflection coefficients used in lighting calculations, given as plain doubles; for
        /// example 0.5 means half of the light is reflected.
        /// </summary>
        double WallReflectionCoefficient { get; }
        double CeilingReflectionCoefficient { get; }
        double FloorReflectionCoefficient { get; }
    }
}
