/*
 * Provides a factory for a JSON serializer of the exchange model. Serialize first numbers every
 * product and system by its list position. It then streams one JSON object holding the project id,
 * a systems array and a products array. Each product carries its instances, and an instance refers
 * to its product and system by those numbers rather than repeating them. Every property container
 * is written as two arrays, keyProperties then properties, and each entry gives family, name and
 * value. WriteValue tries the primitive kinds first, then a DTO converter from the provider, then
 * enumeration, and finally the value's text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Evos.Api.Model.Serialization.Interfaces;

namespace Evos.Api.Model.Serialization;

/// <summary>
/// Makes the serializers of the exchange format.
/// </summary>
public static class ExchangeModelSerializerFactory
{
    /// <summary>
    /// A serializer that writes property values through the DTO converters of <paramref name="dtoConvertersProvider"/>.
    /// </summary>
    public static IExchangeModelSerializer CreateSerializer(IDtoConvertersProvider dtoConvertersProvider) =>
        new JsonExchangeModelSerializer(dtoConvertersProvider ?? throw new ArgumentNullException(nameof(dtoConvertersProvider)));

    /// <summary>
    /// Writes the model as JSON: the project, the systems, then the products with their key and other
    /// properties and their instances. Products and systems are referred to by their index.
    /// </summary>
    private sealed class JsonExchangeModelSerializer : IExchangeModelSerializer
    {
        /// <summary>
        /// WriteValue consults this for every value that is not a JSON primitive; a null result
        /// means there is no converter for that type.
        /// </summary>
        private readonly IDtoConvertersProvider _converters;

        public JsonExchangeModelSerializer(IDtoConvertersProvider converters) => _converters = converters;

        public void Serialize(IReadOnlyExchangeModel model, string fileFullPath)
        {
            if (string.IsNullOrEmpty(fileFullPath)) throw new ArgumentException("The file must be named.", nameof(fileFullPath));
            using FileStream stream = File.Create(fileFullPath);
            // File.Create creates the file or truncates an existing one before anything is
            // written, and the file stream is disposed only after the writer has flushed into it.
            Serialize(model, stream);
        }

        public void Serialize(IReadOnlyExchangeModel model, Stream stream)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            if (stream == null) throw new ArgumentNullException(nameof(stream));

            // The indices are built before any writing, so an instance can refer to any product,
            // including ones written later; if a product appears twice in the list, its later
            // position wins.
            var productIndex = new Dictionary<IReadOnlyExchangeProduct, int>();
            for (int i = 0; i < model.Products.Count; i++)
            {
                productIndex[model.Products[i]] = i;
            }
            var systemIndex = new Dictionary<IReadOnlyExchangeSystem, int>();
            for (int i = 0; i < model.Systems.Count; i++)
            {
                systemIndex[model.Systems[i]] = i;
            }

            using var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = false });
            writer.WriteStartObject();
            writer.WriteString("project", model.ProjectId);

            writer.WriteStartArray("systems");
            foreach (IReadOnlyExchangeSystem system in model.Systems)
            {
                writer.WriteStartObject();
                writer.WriteString("designation", system.Designation);
                writer.WritePropertyName("color");
                WriteValue(writer, system.Color);
                WriteContainer(writer, system);
                writer.WriteEndObject();
            }
            writer.WriteEndArray();

            writer.WriteStartArray("products");
            foreach (IReadOnlyExchangeProduct product in model.Products)
            {
                writer.WriteStartObject();
                if (product is IReadOnlyExistingExchangeProduct existing)
                {
                    writer.WriteString("id", existing.ProductId.SerializedValue);
                }
                WriteContainer(writer, product);
                writer.WriteStartArray("instances");
                foreach (IReadOnlyExchangeProductInstance instance in product.ProductInstances)
                {
                    writer.WriteStartObject();
                    // The indexer throws KeyNotFoundException if the instance's product is not in
                    // model.Products, and by then part of the JSON has already reached the stream.
                    writer.WriteNumber("product", productIndex[instance.Product]);
                    // An instance whose system is null, or is not among model.Systems, gets no
                    // system member at all rather than a JSON null.
                    if (instance.System != null && systemIndex.TryGetValue(instance.System, out int system))
                    {
                        writer.WriteNumber("system", system);
                    }
                    WriteContainer(writer, instance);
                    writer.WriteEndObject();
                }
                writer.WriteEndArray();
                writer.WriteEndObject();
            }
            writer.WriteEndArray();

            writer.WriteEndObject();
            // Pushes the buffered bytes to the stream; the writer is disposed when the method
            // ends, but the caller's stream stays open.
            writer.Flush();
        }

        private void WriteContainer(Utf8JsonWriter writer, IReadOnlyExchangePropertyContainer container)
        {
            WriteProperties(writer, "keyProperties", container.KeyProperties);
            WriteProperties(writer, "properties", container.Properties);
        }

        private void WriteProperties(Utf8JsonWriter writer, string name, IReadOnlyExchangePropertyValues values)
        {
            writer.WriteStartArray(name);
            foreach (KeyValuePair<IExchangePropertyDescription, IExchangePropertyValue> pair in values.Values)
            {
                writer.WriteStartObject();
                writer.WriteString("family", pair.Key.FamilyDescription.Name);
                writer.WriteString("name", pair.Key.Name);
                writer.WritePropertyName("value");
                // A missing IExchangePropertyValue is written as JSON null, exactly like a null
                // value.
                WriteValue(writer, pair.Value?.Value);
                writer.WriteEndObject();
            }
            writer.WriteEndArray();
        }

        private void WriteValue(Utf8JsonWriter writer, object? value)
        {
            switch (value)
            {
                case null:
                    writer.WriteNullValue();
                    return;
                case string text:
                    writer.WriteStringValue(text);
                    return;
                case bool flag:
                    writer.WriteBooleanValue(flag);
                    return;
                case Guid guid:
                    writer.WriteStringValue(guid);
                    return;
                // Enums are written by member name, so renaming a member changes the output.
                case Enum member:
                    writer.WriteStringValue(member.ToString());
                    return;
                // Every listed integer kind is widened to long; ulong, sbyte and ushort are not
                // listed and fall through to the converter, enumeration and text steps.
                case int or long or uint or short or byte:
                    writer.WriteNumberValue(Convert.ToInt64(value));
                    return;
                // Float and decimal are widened to double, so a decimal with more significant
                // digits than a double holds is rounded in the output.
                case double or float or decimal:
                    writer.WriteNumberValue(Convert.ToDouble(value));
                    return;
            }

            IDtoConverter? converter = _converters.GetDtoConverter(value.GetType());
            if (converter != null)
            {
                object dto = converter.ToDtoDirect(value);
                // The DTO is written with the default JsonSerializer settings and by its runtime
                // type, so members declared on a derived DTO type are included.
                JsonSerializer.Serialize(writer, dto, dto.GetType());
                return;
            }

            // Strings are handled above and never reach this point; any other sequence becomes a
            // JSON array whose elements go back through WriteValue, so nested lists and converted
            // types are handled recursively.
            if (value is IEnumerable items)
            {
                writer.WriteStartArray();
                foreach (object? item in items)
                {
                    WriteValue(writer, item);
                }
                writer.WriteEndArray();
                return;
            }

            // As a last resort, any value not recognised above is written as its ToString text.
            writer.WriteStringValue(value.ToString());
        }
    }
}
