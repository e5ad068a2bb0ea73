/*
 * Writes a Vector3D as a JSON object with X, Y and Z numbers and reads such an object back, token
 * by token, in the same way as the point converter.
 */
using System;
using Prisarix.Geometry;
using Prisarix.Geometry.Objects;
using Newtonsoft.Json;

namespace Prisarix.RbimSerializer
{
    internal sealed class Vector3DConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Guard.ThrowIf.Variable.IsNull(value, nameof(value));

            var vector = (Vector3D) value;

            writer.WriteStartObject();

            writer.WritePropertyName(nameof(Vector3D.X));
            serializer.Serialize(writer, vector.X);

            writer.WritePropertyName(nameof(Vector3D.Y));
            serializer.Serialize(writer, vector.Y);

            writer.WritePropertyName(nameof(Vector3D.Z));
            serializer.Serialize(writer, vector.Z);

            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null returns null for either target type, unlike Point3DConverter, which
            // gives the origin for a plain Point3D.
            if (reader.TokenType == JsonToken.Null)
                return null;

            // Each component starts at zero, so a property missing from the JSON reads as 0.
            double x = 0d;
            double y = 0d;
            double z = 0d;

            while (reader.Read())
                switch (reader.TokenType)
                {
                    case JsonToken.PropertyName:
                        var propertyName = (string) reader.Value;

                        // Advances to the value token so that Deserialize<double> reads it; for
                        // example {"Y":2} gives (0, 2, 0).
                        if (reader.Read())
                            switch (propertyName)
                            {
                                case nameof(Vector3D.X):
                                    x = serializer.Deserialize<double>(reader);
                                    break;
                                case nameof(Vector3D.Y):
                                    y = serializer.Deserialize<double>(reader);
                                    break;
                                case nameof(Vector3D.Z):
                                    z = serializer.Deserialize<double>(reader);
                                    break;
                            }

                        break;
                    // Any token that is not a property name, normally EndObject, ends the object
                    // and returns the vector, leaving the reader on that token.
                    default:
                        return new Vector3D(x, y, z);
                }

            // Reached only when the input runs out before any closing token.
            return new Vector3D(x, y, z);
        }

        /// <summary>
        /// Covers Vector3D? as well, so nullable vector members also use this converter.
        /// </summary>
        public override bool CanConvert(Type objectType) =>
            objectType == typeof(Vector3D) || objectType == typeof(Vector3D?);
    }
}
