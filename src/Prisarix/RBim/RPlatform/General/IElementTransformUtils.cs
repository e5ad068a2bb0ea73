/*
 * Moves and rotates elements by id, with the owning document passed on each call rather than held.
 */
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IElementTransformUtils
    {
        void RotateElement(IRevitDocument document, RevitElementId elementId, ILine axis, Angle angle);
        /// <summary>
        /// Here the axis is a direction vector plus an origin point instead of an ILine.
        /// </summary>
        void RotateElement(IRevitDocument document, RevitElementId elementId, Vector3D vector, Position3D origin, Angle angle);
        /// <summary>
        /// The translation is typed as Position3D, whereas IRevitLocation.Move takes a Vector3D.
        /// </summary>
        void MoveElement(IRevitDocument document, RevitElementId elementId, Position3D translation);

    }
}
