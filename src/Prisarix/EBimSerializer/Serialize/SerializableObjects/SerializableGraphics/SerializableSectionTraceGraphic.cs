/*
 * Pairs a serializable profile with a list of 3D points. Both are required, and both are stored by
 * reference, so the caller's own points list is the one kept.
 */
using Prisarix.Geometry.Objects;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableProfiles;
using System.Collections.Generic;

namespace Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics
{
    public sealed class SerializableSectionTraceGraphic : ISerializableGraphic
    {
        public ISerializableProfile Profile { get; }
        public List<Point3D> Points { get; }

        public SerializableSectionTraceGraphic (ISerializableProfile profile, List<Point3D> points)
        {
            Guard.ThrowIf.Argument.IsNull (profile, nameof (profile));
            Guard.ThrowIf.Argument.IsNull (points, nameof (points));
            Profile = profile;
            Points = points;
        }
    }
}
