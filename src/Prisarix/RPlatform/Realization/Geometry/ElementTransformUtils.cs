/*
 * Rotates or moves an element in a document by handing the work to the host's
 * ElementTransformUtils. Every method checks its arguments for null first. It then checks that the
 * element exists, and a missing element returns silently with no change and no exception. The
 * document is cast to RevitDocument and the axis to this layer's Line, so objects of other
 * implementations throw InvalidCastException. Angles are converted to radians before the host
 * call.
 */
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.RPlatform.Realization.General;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RPlatform.Realization.Geometry
{
    public sealed class ElementTransformUtils : IElementTransformUtils
    {
        public void RotateElement(IRevitDocument document, RevitElementId elementId, ILine axis, Angle angle)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(elementId, nameof(elementId));
            Guard.ThrowIf.Argument.IsNull(axis, nameof(axis));
            Guard.ThrowIf.Argument.IsNull(angle, nameof(angle));
            // A missing element makes the call a no-op, so callers cannot tell a skipped rotation
            // from a done one.
            if (document.IsElementExist(elementId))
            {
                // The host call needs the native document and line, which are taken from the
                // wrapper casts; the angle's radian value is unwrapped with .Value.
                Autodesk.Revit.DB.ElementTransformUtils.RotateElement(((RevitDocument) document).Document,
                    elementId.ToRevitId(), ((Line) axis).RevitLine, angle.GetValueInRadians().Value);
            }
        }

        public void RotateElement(IRevitDocument document, RevitElementId elementId, Vector3D vector,
            Position3D origin, Angle angle)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(elementId, nameof(elementId));
            Guard.ThrowIf.Argument.IsNull(origin, nameof(origin));
            Guard.ThrowIf.Argument.IsNull(angle, nameof(angle));

            // The axis is an unbound line through origin along vector. It is built before the
            // existence check, so it is created even when nothing is rotated.
            var revitLine = Autodesk.Revit.DB.Line.CreateUnbound(origin.ToXyz(), vector.ToXyz());

            if (document.IsElementExist(elementId))
            {
                Autodesk.Revit.DB.ElementTransformUtils.RotateElement(((RevitDocument) document).Document,
                    elementId.ToRevitId(), revitLine, angle.GetValueInRadians().Value);
            }
        }

        /// <summary>
        /// The translation is used as an offset, not a target: (1, 0, 0) shifts the element one
        /// unit along X from where it is.
        /// </summary>
        public void MoveElement(IRevitDocument document, RevitElementId elementId, Position3D translation)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(elementId, nameof(elementId));
            Guard.ThrowIf.Argument.IsNull(translation, nameof(translation));

            if (document.IsElementExist(elementId))
            {
                Autodesk.Revit.DB.ElementTransformUtils.MoveElement(((RevitDocument) document).Document,
                    elementId.ToRevitId(), translation.ToXyz());
            }
        }
    }
}
