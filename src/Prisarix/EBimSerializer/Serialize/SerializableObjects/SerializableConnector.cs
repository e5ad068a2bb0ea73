/*
 * Carries a connector in a form ready for JSON. The constructor checks and stores name, points,
 * profile indices, properties and transformation, and turns each read-only list into a List
 * through ListConverter. Category sits outside the constructor as a settable property, which the
 * converter code fills in after construction.
 */
using Prisarix.Geometry.Objects;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Prisarix.EBimSerializer.Serialize.SerializableObjects
{
    public sealed class SerializableConnector
    {
        public SerializableConnector (string name, IReadOnlyList<Point3D> points, IReadOnlyList<int> profileIndices, IReadOnlyList<PropertyInfo> properties, Transformation transformation, EBimGlobalId globalId)
        {
            Guard.ThrowIf.Argument.IsNull (name, nameof (name));
            Guard.ThrowIf.Argument.IsNull (points, nameof (points));
            Guard.ThrowIf.Argument.IsNull (properties, nameof (properties));
            Guard.ThrowIf.Argument.IsNull (profileIndices, nameof (profileIndices));
            Guard.ThrowIf.Argument.IsNull (transformation, nameof (transformation));
            Name = name;
            Points = ListConverter.ConvertFrom (points);
            ProfileIndices = ListConverter.ConvertFrom (profileIndices);
            Properties = ListConverter.ConvertFrom (properties);
            Transformation = transformation;
            // GlobalId is stored without a null check.
            GlobalId = globalId;
        }

        public string Name { get; }
        public List<int> ProfileIndices { get; }
        public List<Point3D> Points { get; }
        public List<PropertyInfo> Properties { get; }
        public Transformation Transformation { get; }
        public EBimGlobalId GlobalId { get; }
        /// <summary>
        /// With Required.DisallowNull, Json.NET lets the property be absent but throws when it is
        /// present with a null value.
        /// </summary>
        [JsonProperty (Required = Required.DisallowNull)]
        public string Category { get; set; }
    }
}
