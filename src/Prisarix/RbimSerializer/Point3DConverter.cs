/*
 * Writes a Point3D as a JSON object with X, Y and Z numbers and reads such an object back.
 * ModelFormatter passes it, together with the vector converter, to its base formatter.
 */
using System;
using Prisarix.Geometry;
using Prisarix.Geometry.Objects;
using Newtonsoft.Json;

namespace Prisarix.RbimSerializer
{
    internal sealed class Point3DConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Guard.ThrowIf.Variable.IsNull(value, nameof(value));

            var point = (Point3D) value;

            writer.WriteStartObject();

            writer.WritePropertyName(nameof(Point3D.X));
            serializer.Serialize(writer, point.X);

            writer.WritePropertyName(nameof(Point3D.Y));
            serializer.Serialize(writer, point.Y);

            writer.WritePropertyName(nameof(Point3D.Z));
            serializer.Serialize(writer, point.Z);

            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Each coordinate starts at zero, so a property missing from the JSON reads as 0.
            double x = 0d;
            double y = 0d;
            double z = 0d;

            // A JSON null yields null only for a Point3D? target; for a plain Point3D it yields
            // the origin (0, 0, 0).
            if (reader.TokenType == JsonToken.Null)
                return objectType == typeof(Point3D?) ? null : (object) new Point3D(x, y, z);

            // Reads the tokens after the opening brace one at a time, and each property name is
            // followed by reading its value.
            while (reader.Read())
                switch (reader.TokenType)
                {
                    case JsonToken.PropertyName:
                        var propertyName = (string) reader.Value;

                        // Advances to the value token so that Deserialize<double> reads it; for
                        // example {"X":1,"Z":3} gives (1, 0, 3).
                        if (reader.Read())
                            switch (propertyName)
                            {
                                case nameof(Point3D.X):
                                    x = serializer.Deserialize<double>(reader);
                                    break;
                                case nameof(Point3D.Y):
                                    y = serializer.Deserialize<double>(reader);
                                    break;
                                case nameof(Point3D.Z):
                                    z = serializer.Deserialize<double>(reader);
                                    break;
                            }

                        break;
                    // Any token that is not a property name, normally the closing EndObject, ends
                    // the object and returns the point built so far, leaving the reader on that
                    // token.
                    default:
                        return new Point3D(x, y, z);
                }

            // Reached only when the input runs out before any closing token.
            return new Point3D(x, y, z);
        }

        /// <summary>
        /// Claims both Point3D and Point3D?, so nullable point members also go through this
        /// converter.
        /// </summary>
        public override bool CanConvert(Type objectType) =>
            objectType == typeof(Point3D) || objectType == typeof(Point3D?);
    }
}
