/*
 * Describes one level of a building by its id, its name, its elevation in millimetres, the graphic
 * elements placed on it and its spatial elements.
 */
using System.Collections.Generic;

namespace Prisarix.RbimSerializer.Serializable
{
    public sealed class SerializableLevel
    {
        /// <summary>
        /// The two lists are null-checked but may be empty. The elevation is taken as is, negative
        /// values included, whereas SerializableSpatialElement rejects a negative height.
        /// </summary>
        public SerializableLevel(string id, string name, List<SerializableGraphicElement> elements,
            List<SerializableSpatialElement> spatialElements, double elevationInMm)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(elements, nameof(elements));
            Guard.ThrowIf.Argument.IsNull(spatialElements, nameof(spatialElements));

            Id = id;
            Name = name;
            Elements = elements;
            SpatialElements = spatialElements;
            ElevationInMm = elevationInMm;
        }

        public string Id { get; }

        public string Name { get; }

        public List<SerializableGraphicElement> Elements { get; }

        public List<SerializableSpatialElement> SpatialElements { get; }

        public double ElevationInMm { get; }
    }
}
