/*
 * Holds a ray as an origin plus a direction. The constructor rejects a direction within 1e-5 of
 * zero and stores only its normalized form, so Direction never keeps the caller's length.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Common
{
    [PublicAPI]
    public sealed class Ray
    {
        public Ray(in Position3D origin, in Vector3 direction)
        {
            ThrowIf.Precondition.Failed(!direction.IsZero(1e-5), "!direction.IsZero()");
            Origin = origin;
            Direction = direction.Normalize(ZeroVectorStrategy.Throw, 1e-5);
        }

        public Position3D Origin { get; }

        public Vector3 Direction { get; }
    }
}
