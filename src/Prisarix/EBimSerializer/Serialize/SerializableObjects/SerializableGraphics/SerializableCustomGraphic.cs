/*
 * Holds a custom graphic as a list of serializable shell entities, placed at a center point with
 * rotation angles.
 */
using Prisarix.Geometry.Objects;
using System.Collections.Generic;

namespace Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics
{
    public sealed class SerializableCustomGraphic : ISerializableGraphic
    {
        public List<SerializableShellEntity> ShellEntities { get; }
        public Point3D Center { get; }
        public SerializableRotationAngles Angles { get; }

        public SerializableCustomGraphic (List<SerializableShellEntity> shellEntities, Point3D center, SerializableRotationAngles angles)
        {
            Guard.ThrowIf.Argument.IsNull (shellEntities, nameof (shellEntities));
            Guard.ThrowIf.Argument.IsNull (angles, nameof (angles));
            // The given list is stored itself rather than passed through ListConverter, so later
            // changes to the caller's list show up here.
            ShellEntities = shellEntities;
            Center = center;
            Angles = angles;
        }
    }
}
