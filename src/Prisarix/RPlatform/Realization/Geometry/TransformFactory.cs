/*
 * Creates ITransform instances by building the matching Revit transforms from platform-neutral
 * axis, angle, position and vector values and wrapping each one in Transform.
 */
#region Usings

using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.ValueObjects.Common;

#endregion

namespace Prisarix.RPlatform.Realization.Geometry
{
    public sealed class TransformFactory : ITransformFactory
    {
        #region ITransformFactory members

        public ITransform CreateRotationAtPoint(Vector3D axis, Angle angle, Position3D origin)
        {
            Guard.ThrowIf.Argument.IsNull(angle, nameof(angle));
            Guard.ThrowIf.Argument.IsNull(origin, nameof(origin));

            var axisXyz = axis.ToXyz();
            var originXyz = origin.ToXyz();
            // Revit expects the rotation angle in radians, so the Angle is converted to a radian
            // value first.
            var angleRadians = angle.GetValueInRadians().Value;
            // The rotation turns about an axis through origin, so origin itself stays fixed.
            var result = Autodesk.Revit.DB.Transform.CreateRotationAtPoint(axisXyz, angleRadians, originXyz);

            return new Transform(result);
        }

        public ITransform CreateTranslation(Vector3D direction)
        {
            var result = Autodesk.Revit.DB.Transform.CreateTranslation(direction.ToXyz());
            return new Transform(result);
        }

        public ITransform CreateIdentity()
        {
            // Wraps the Revit identity transform, which maps every point and vector to itself.
            return new Transform(Autodesk.Revit.DB.Transform.Identity);
        }

        #endregion
    }
}
