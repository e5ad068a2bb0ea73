/*
 * Placed element with a category, family name, position, properties, transformation and global id;
 * the Model keeps a list of these. The constructor null-guards all six arguments and leaves
 * GraphicIndices as the only unset member.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.Geometry.Objects;

namespace Prisarix.EBimSerializer.Serialize
{
    public sealed class Element : IEBimObject
    {
        public Element(
            string category,
            Position3D position,
            IReadOnlyList<PropertyInfo> properties,
            Transformation transformation,
            string familyName,
            EBimGlobalId globalId)
        {
            Guard.ThrowIf.Argument.IsNull(category, nameof(category));
            Guard.ThrowIf.Argument.IsNull(properties, nameof(properties));
            Guard.ThrowIf.Argument.IsNull(transformation, nameof(transformation));
            Guard.ThrowIf.Argument.IsNull(familyName, nameof(familyName));
            Guard.ThrowIf.Argument.IsNull(position, nameof(position));
            Guard.ThrowIf.Argument.IsNull(globalId, nameof(globalId));

            Category = category;
            Position = position;
            Properties = properties;
            Transformation = transformation;
            FamilyName = familyName;
            GlobalId = globalId;
        }

        public string Category { get; }

        /// <summary>
        /// Null until assigned after construction; nothing here checks these values against
        /// GraphicObjects.Count.
        /// </summary>
        public IReadOnlyList<int> GraphicIndices { get; set; }

        public Position3D Position { get; }

        public IReadOnlyList<PropertyInfo> Properties { get; }

        /// <summary>
        /// Transformation, FamilyName and GlobalId have setters that assign directly, so the
        /// constructor's null guard does not cover later values.
        /// </summary>
        public Transformation Transformation { get; set; }

        public string FamilyName { get; set; }

        public EBimGlobalId GlobalId { get; set; }
    }
}
