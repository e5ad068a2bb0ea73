/*
 * Carries an element in a form ready for JSON: category, family name, position, properties,
 * transformation, graphic indices and global id. The list inputs are turned into List instances
 * through ListConverter.
 */
using Prisarix.Geometry.Objects;
using System.Collections.Generic;

namespace Prisarix.EBimSerializer.Serialize.SerializableObjects
{
    public sealed class SerializableElement
    {
        /// <summary>
        /// Every argument except position is checked for null, and a failed check throws before any
        /// property is set.
        /// </summary>
        public SerializableElement (string category, Point3D position, IReadOnlyList<PropertyInfo> properties, Transformation transformation, string familyName, IReadOnlyList<int> graphicIndices, EBimGlobalId globalId)
        {
            Guard.ThrowIf.Argument.IsNull (category, nameof (category));
            Guard.ThrowIf.Argument.IsNull (properties, nameof (properties));
            Guard.ThrowIf.Argument.IsNull (transformation, nameof (transformation));
            Guard.ThrowIf.Argument.IsNull (familyName, nameof (familyName));
            Guard.ThrowIf.Argument.IsNull (graphicIndices, nameof (graphicIndices));
            Guard.ThrowIf.Argument.IsNull (globalId, nameof (globalId));
            Category = category;
            Position = position;
            Properties = ListConverter.ConvertFrom (properties);
            Transformation = transformation;
            FamilyName = familyName;
            GraphicIndices = ListConverter.ConvertFrom (graphicIndices);
            GlobalId = globalId;
        }

        public string Category { get; }
        public List<int> GraphicIndices { get; }
        public Point3D Position { get; }
        public List<PropertyInfo> Properties { get; }
        public Transformation Transformation { get; }
        public string FamilyName { get; }
        public EBimGlobalId GlobalId { get; }
    }
}
