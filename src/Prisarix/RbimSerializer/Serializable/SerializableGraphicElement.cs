/*
 * Describes one placed element by its string id and type, its rotation basis, an installation
 * point and a list of graphic ids. The obsolete single GraphicId is kept alongside that list.
 */
using System;
using System.Collections.Generic;
using Prisarix.Geometry.Objects;
using Newtonsoft.Json;

namespace Prisarix.RbimSerializer.Serializable
{
    public sealed class SerializableGraphicElement
    {
        public SerializableGraphicElement(string id, string type, SerializableRotationData rotationData, Point3D installationPoint)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            // Rotation data must be non-null, while the installation point is a Point3D value and
            // is not checked.
            Guard.ThrowIf.Argument.IsNull(rotationData, nameof(rotationData));

            Id = id;

            Type = type;

            RotationData = rotationData;

            InstallationPoint = installationPoint;
        }

        public string Id { get; }

        public string Type { get; }

        public SerializableRotationData RotationData { get; }

        /// <summary>
        /// It is still a public settable property, so Json.NET still writes and reads it.
        /// </summary>
        [Obsolete]
        public int GraphicId { get; set; }

        /// <summary>
        /// DisallowNull makes deserialization fail on an explicit null list, while an absent
        /// property keeps the empty list from the initializer.
        /// </summary>
        [JsonProperty(Required = Required.DisallowNull)]
        public List<int> GraphicIds { get; set; } = new List<int>();

        public Point3D InstallationPoint { get; }
    }
}
