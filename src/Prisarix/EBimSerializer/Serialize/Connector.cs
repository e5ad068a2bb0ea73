/*
 * Named connector with points, properties, a transformation, a global id and a category; the Model
 * keeps a list of these. The constructor passes each argument through the null guard, and
 * ProfileIndices is the one member it leaves unset.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.Geometry.Objects;

namespace Prisarix.EBimSerializer.Serialize
{
    public sealed class Connector : IEBimObject
    {
        public Connector(
            string name,
            IReadOnlyList<Position3D> points,
            IReadOnlyList<PropertyInfo> properties,
            Transformation transformation,
            EBimGlobalId globalId,
            string category)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(points, nameof(points));
            Guard.ThrowIf.Argument.IsNull(properties, nameof(properties));
            Guard.ThrowIf.Argument.IsNull(transformation, nameof(transformation));
            Guard.ThrowIf.Argument.IsNull(globalId, nameof(globalId));
            Guard.ThrowIf.Argument.IsNull(category, nameof(category));

            Name = name;
            Points = points;
            Properties = properties;
            Transformation = transformation;
            GlobalId = globalId;
            Category = category;
        }

        /// <summary>
        /// Name and GlobalId have public setters, so the null guard covers only the values given at
        /// construction.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Stays null until something assigns it after construction; nothing here checks its values
        /// against ProfileObjects.Count.
        /// </summary>
        public IReadOnlyList<int> ProfileIndices { get; set; }

        public IReadOnlyList<Position3D> Points { get; }

        public IReadOnlyList<PropertyInfo> Properties { get; }

        public Transformation Transformation { get; }

        public EBimGlobalId GlobalId { get; set; }

        public string Category { get; }
    }
}
