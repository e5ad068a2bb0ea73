/*
 * Reading runs in two stages: Deserialize parses the JSON into a JsonDocument, and a fresh Reader
 * turns its root into the private model types. The Reader's family dictionary is its only shared
 * state. ReadValues fills it as each property item is read, so every product, system and instance
 * that names the same family shares one FamilyDescription, and each family shares its
 * PropertyDescriptions. NewProduct depends on that order: it reads the values first, then looks
 * their families up. Because a new Reader is made per call, families never leak from one file into
 * another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Eldeza.Api.Model.Cds;
using Eldeza.Api.Model.Models;
using Eldeza.Api.Model.Publish;

namespace Eldeza.Api.Model.Serializer;

/// <summary>
/// Reads a model to publish from the JSON exchange format the CAE client writes: the project, the
/// systems, then the products with their key and other properties and their instances, which refer to
/// products and systems by their index. Systems become products of the model too, after the products.
/// </summary>
/// <remarks>
/// The format names a property by its family's name and its own, and keeps no types: a string that
/// reads as a GUID becomes a <see cref="Guid"/>, a whole number a <see cref="long"/>, another number a
/// <see cref="double"/>, and an array or an object (a converted value) stays its JSON text. A family's
/// id is made from its name, so the same family has the same id in every file.
/// </remarks>
public sealed class PublishModelSerializer
{
    /// <summary> Reads the model from the file <paramref name="filePath"/>. </summary>
    public IPublishModel Deserialize(string filePath)
    {
        // A null or empty path fails here with an ArgumentException instead of failing later in
        // File.OpenRead.
        if (string.IsNullOrEmpty(filePath)) throw new ArgumentException("The file must be named.", nameof(filePath));
        using FileStream stream = File.OpenRead(filePath);
        return Deserialize(stream);
    }

    /// <summary> Reads the model from <paramref name="stream"/>, from its current position. </summary>
    public IPublishModel Deserialize(Stream stream)
    {
        if (stream == null) throw new ArgumentNullException(nameof(stream));
        using JsonDocument document = JsonDocument.Parse(stream);
        // The document is disposed when this returns. That is allowed because ReadValue copies
        // every value out as a CLR object or raw text and keeps no JsonElement.
        return new Reader().Read(document.RootElement);
    }

    private sealed class Reader
    {
        /// <summary>
        /// Keyed by family name, compared ordinally, so names that differ only in case are separate
        /// families.
        /// </summary>
        private readonly Dictionary<string, FamilyDescription> _families = new(StringComparer.Ordinal);

        public IPublishModel Read(JsonElement root)
        {
            // A missing "project" gives Guid.Empty; a present value that is not a GUID string
            // makes GetGuid throw.
            Guid projectId = root.TryGetProperty("project", out JsonElement project) ? project.GetGuid() : Guid.Empty;
            // Systems are read first so that instances can index into them; they carry no model
            // id.
            List<Product> systems = Items(root, "systems").Select(system => NewProduct(system, null)).ToList();
            List<JsonElement> productElements = Items(root, "products").ToList();
            // A JSON null "id" becomes an empty serialized id, while a missing "id" leaves ModelId
            // null.
            List<Product> products = productElements
                .Select(element => NewProduct(element, element.TryGetProperty("id", out JsonElement id) ? new CdsModelId { SerializedValue = id.GetString() ?? string.Empty } : null))
                .ToList();

            // Instances refer to products by index, also to products further down the list, so they
            // are read once every product exists.
            for (int i = 0; i < products.Count; i++)
            {
                foreach (JsonElement element in Items(productElements[i], "instances"))
                {
                    // A missing "system" leaves the instance without a system. An index outside
                    // the systems list throws ArgumentOutOfRangeException.
                    Product system = element.TryGetProperty("system", out JsonElement systemIndex) ? systems[systemIndex.GetInt32()] : null!;
                    // The instance is stored under the product whose element lists it,
                    // products[i], but its Product is whichever product the "product" index names,
                    // which can be another one.
                    var instance = new ProductInstance(products[element.GetProperty("product").GetInt32()], system,
                        ReadValues(element, "keyProperties"), ReadValues(element, "properties"));
                    products[i].Instances.Add(instance);
                }
            }

            // The returned product list holds the products first and then the systems. Indexes
            // read above therefore refer to positions in the separate lists, not in this combined
            // one.
            return new PublishModel(projectId, products.Concat(systems).ToList<ICdsProduct>(), _families.Values.ToList<ICdsFamilyDescription>());
        }

        private Product NewProduct(JsonElement element, CdsModelId? modelId)
        {
            // Key and other values are read before the families are collected, because the lookup
            // below needs ReadValues to have registered each family.
            var product = new Product(ReadValues(element, "keyProperties"), ReadValues(element, "properties")) { ModelId = modelId };
            // Each value maps to the single FamilyDescription registered for its name, so Distinct
            // removes repeats by reference. A product with no values ends up with no families.
            product.Families.AddRange(product.KeyProperties.Values.Values.Concat(product.Properties.Values.Values)
                .Select(value => _families[((PropertyDescription)value.Description).FamilyName])
                .Distinct());
            return product;
        }

        private PropertyValues ReadValues(JsonElement element, string name)
        {
            var values = new PropertyValues();
            foreach (JsonElement item in Items(element, name))
            {
                // The value is read first because, when the property is new, its runtime type
                // becomes the property's type.
                object? value = ReadValue(item.GetProperty("value"));
                // A missing "family" or "name" member throws KeyNotFoundException.
                PropertyDescription description = Description(item.GetProperty("family").GetString()!, item.GetProperty("name").GetString()!, value);
                // Values are keyed by property name alone. A later item in the same list with the
                // same name replaces the earlier one, even when it is from another family.
                values.Values[description.Id] = new PropertyValue(description, value);
            }

            return values;
        }

        private PropertyDescription Description(string familyName, string name, object? value)
        {
            if (!_families.TryGetValue(familyName, out FamilyDescription? family))
            {
                _families[familyName] = family = new FamilyDescription(familyName);
            }

            if (!family.Descriptions.TryGetValue(name, out ICdsPropertyDescription? description))
            {
                // The first value read gives the property its type; a property whose first value is
                // null is a text property.
                family.Descriptions[name] = description = new PropertyDescription(family, name, value?.GetType() ?? typeof(string));
            }

            return (PropertyDescription)description;
        }

        private static object? ReadValue(JsonElement value)
        {
            switch (value.ValueKind)
            {
                case JsonValueKind.Null:
                case JsonValueKind.Undefined:
                    return null;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return value.GetBoolean();
                case JsonValueKind.Number:
                    // 12 becomes a long 12, while 2.5 or a number too large for long falls through
                    // to double.
                    return value.TryGetInt64(out long whole) ? (object)whole : value.GetDouble();
                case JsonValueKind.String:
                    // Only strings that parse as a GUID become Guid; every other string stays
                    // text.
                    return value.TryGetGuid(out Guid guid) ? (object)guid : value.GetString();
                default:
                    // Arrays and objects are kept as their exact JSON text.
                    return value.GetRawText();
            }
        }

        /// <summary>
        /// A missing section, or one that is not an array, reads as empty rather than failing.
        /// </summary>
        private static IEnumerable<JsonElement> Items(JsonElement element, string name) =>
            element.TryGetProperty(name, out JsonElement items) && items.ValueKind == JsonValueKind.Array
                ? items.EnumerateArray()
                : Enumerable.Empty<JsonElement>();
    }

    private sealed class PublishModel : IPublishModel
    {
        public PublishModel(Guid projectId, IReadOnlyList<ICdsProduct> products, IReadOnlyList<ICdsFamilyDescription> familyDescriptions)
        {
            ProjectId = projectId;
            Products = products;
            FamilyDescriptions = familyDescriptions;
        }

        public Guid ProjectId { get; }

        public IReadOnlyList<ICdsProduct> Products { get; }

        public IReadOnlyList<ICdsFamilyDescription> FamilyDescriptions { get; }
    }

    private sealed class Product : ICdsProduct
    {
        public Product(ICdsPropertyValues keyProperties, ICdsPropertyValues properties)
        {
            KeyProperties = keyProperties;
            Properties = properties;
        }

        public ICdsPropertyValues KeyProperties { get; }

        public ICdsPropertyValues Properties { get; }

        public CdsModelId? ModelId { get; set; }

        public List<ICdsProductInstance> Instances { get; } = new();

        public List<ICdsFamilyDescription> Families { get; } = new();

        /// <summary>
        /// These are views of the same mutable lists, so instances added after construction, in
        /// Read, show through.
        /// </summary>
        public IReadOnlyList<ICdsProductInstance> ProductInstances => Instances;

        public IReadOnlyList<ICdsFamilyDescription> FamilyDescriptions => Families;

        public IReadOnlyList<ICdsFamilyDescription> ExcludedFamilyDescriptions { get; } = Array.Empty<ICdsFamilyDescription>();
    }

    private sealed class ProductInstance : ICdsProductInstance
    {
        public ProductInstance(ICdsProduct product, ICdsProduct? system, ICdsPropertyValues keyProperties, ICdsPropertyValues properties)
        {
            Product = product;
            System = system;
            KeyProperties = keyProperties;
            Properties = properties;
        }

        public ICdsProduct Product { get; }

        public ICdsProduct? System { get; }

        /// <summary>
        /// Instances read from this format never stand on a level.
        /// </summary>
        public CdsAttachedInstanceIdReference? Level => null;

        public ICdsPropertyValues KeyProperties { get; }

        public ICdsPropertyValues Properties { get; }
    }

    private sealed class FamilyDescription : ICdsFamilyDescription
    {
        public FamilyDescription(string name)
        {
            Name = name;
            using var md5 = MD5.Create();
            // The 16-byte MD5 digest of the UTF-8 name fills the Guid exactly, so the same name
            // yields the same id in every file.
            Id = new CdsFamilyId(new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name))));
        }

        public CdsFamilyId Id { get; }

        public string Name { get; }

        public Dictionary<string, ICdsPropertyDescription> Descriptions { get; } = new(StringComparer.Ordinal);

        public IReadOnlyDictionary<string, ICdsPropertyDescription> PropertyDescriptions => Descriptions;
    }

    private sealed class PropertyDescription : ICdsPropertyDescription
    {
        public PropertyDescription(FamilyDescription family, string name, Type propertyType)
        {
            FamilyId = family.Id;
            FamilyName = family.Name;
            // The id is the bare name, unique only within its family.
            Id = name;
            Name = name;
            PropertyType = propertyType;
        }

        public string FamilyName { get; }

        public string Id { get; }

        public CdsFamilyId FamilyId { get; }

        public string Name { get; }

        public Type PropertyType { get; }

        public string? Clarification => null;

        public string? CategoryName => null;

        public IReadOnlyList<string> RangeValidValues { get; } = Array.Empty<string>();
    }

    private sealed class PropertyValues : ICdsPropertyValues
    {
        public Dictionary<string, ICdsPropertyValue> Values { get; } = new(StringComparer.Ordinal);

        IReadOnlyDictionary<string, ICdsPropertyValue> ICdsPropertyValues.Values => Values;
    }

    private sealed class PropertyValue : ICdsPropertyValue
    {
        public PropertyValue(ICdsPropertyDescription description, object? value)
        {
            Description = description;
            // A JSON null is stored as null despite the non-null type. HasValue treats it as no
            // value, and ValueType falls back to the description's type.
            Value = value!;
        }

        public ICdsPropertyDescription Description { get; }

        public Type ValueType => Value?.GetType() ?? Description.PropertyType;

        public object Value { get; }
    }
}
