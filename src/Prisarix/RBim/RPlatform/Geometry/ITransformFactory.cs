/*
 * Creates transforms: rotation by an angle about an axis through a given point, pure translation
 * along a vector, or identity.
 */
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RBim.RPlatform.Geometry
{
    public interface ITransformFactory
    {
        ITransform CreateRotationAtPoint(Vector3D axis, Angle angle, Position3D origin);

        ITransform CreateTranslation(Vector3D direction);
        /// <summary>
        /// Return an identity transform.
        /// </summary>
        ITransform CreateIdentity();
    }
}
