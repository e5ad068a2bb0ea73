// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum AccessLevel { Public = 1, Vendor = 2, Application = 3 }

    public enum ContainerType { Simple, Array, Map }

    /// <summary>A field of a schema: its name, container kind and value types.</summary>
    public class Field
    {
        internal Field(string name, ContainerType containerType, Type valueType, Type keyType)
        {
            FieldName = name;
            ContainerType = containerType;
            ValueType = valueType;
            KeyType = keyType;
        }

        public string FieldName { get; }
        public ContainerType ContainerType { get; }
        public Type ValueType { get; }
        public Type KeyType { get; }
        public string Documentation { get; internal set; } = string.Empty;
        public UnitType UnitType { get; internal set; } = UnitType.UT_Undefined;
        internal ForgeTypeId Spec { get; set; } = new ForgeTypeId();
        public ForgeTypeId GetSpecTypeId() => Spec;
    }

    /// <summary>Builds a field of a schema being built.</summary>
    public class FieldBuilder
    {
        internal FieldBuilder(Field field) { Field = field; }
        internal Field Field { get; }

        public FieldBuilder SetDocumentation(string documentation)
        {
            Field.Documentation = documentation ?? string.Empty;
            return this;
        }

        public FieldBuilder SetUnitType(UnitType unitType)
        {
            Field.UnitType = unitType;
            return this;
        }

        public FieldBuilder SetSpec(ForgeTypeId spec)
        {
            Field.Spec = spec ?? throw new ArgumentNullException(nameof(spec));
            return this;
        }

        public bool NeedsUnits() => Field.ValueType == typeof(double) || Field.ValueType == typeof(float) || Field.ValueType == typeof(XYZ) || Field.ValueType == typeof(UV);
    }

    /// <summary>The description of data stored on elements, known to the session by its GUID.</summary>
    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> Registered = new Dictionary<Guid, Schema>();
        private readonly List<Field> _fields;

        internal Schema(Guid guid, string name, string vendorId, AccessLevel read, AccessLevel write, string documentation, List<Field> fields)
        {
            GUID = guid;
            SchemaName = name;
            VendorId = vendorId;
            ReadAccessLevel = read;
            WriteAccessLevel = write;
            Documentation = documentation;
            _fields = fields;
        }

        public Guid GUID { get; }
        public string SchemaName { get; }
        public string VendorId { get; }
        public AccessLevel ReadAccessLevel { get; }
        public AccessLevel WriteAccessLevel { get; }
        public string Documentation { get; }
        /// <summary>
        /// Always true in this stub, unlike Revit, where a schema object can become invalid (for
        /// example after the schema is erased) and then reports false.
        /// </summary>
        public bool IsValidObject => true;

        public IList<Field> ListFields() => _fields.ToList();
        public Field GetField(string fieldName) => _fields.FirstOrDefault(f => f.FieldName == fieldName);
        /// <summary>
        /// Both access checks always grant access in this stub. In Revit they compare the schema's
        /// Vendor or Application access level against the calling add-in's vendor id or
        /// application, so a caller that passes here may be refused there.
        /// </summary>
        public bool ReadAccessGranted() => true;
        public bool WriteAccessGranted() => true;

        public static Schema Lookup(Guid guid)
        {
            lock (Registered)
                return Registered.TryGetValue(guid, out var schema) ? schema : null;
        }

        public static IList<Schema> ListSchemas()
        {
            lock (Registered)
                return Registered.Values.ToList();
        }

        internal static Schema Register(Schema schema)
        {
            lock (Registered)
            {
                if (Registered.TryGetValue(schema.GUID, out var existing))
                    return existing;
                Registered[schema.GUID] = schema;
                return schema;
            }
        }
    }

    /// <summary>Builds a schema: name, vendor, access levels and fields; Finish registers it.</summary>
    public class SchemaBuilder
    {
        private readonly Guid _guid;
        private readonly List<Field> _fields = new List<Field>();
        private string _name;
        private string _vendorId = string.Empty;
        private string _documentation = string.Empty;
        private AccessLevel _read = AccessLevel.Public;
        private AccessLevel _write = AccessLevel.Public;
        private bool _finished;

        public SchemaBuilder(Guid guid) { _guid = guid; }

        public bool Ready() => !_finished && !string.IsNullOrEmpty(_name);

        public SchemaBuilder SetReadAccessLevel(AccessLevel readAccessLevel) { _read = readAccessLevel; return this; }
        public SchemaBuilder SetWriteAccessLevel(AccessLevel writeAccessLevel) { _write = writeAccessLevel; return this; }
        public SchemaBuilder SetVendorId(string vendorId) { _vendorId = vendorId ?? throw new ArgumentNullException(nameof(vendorId)); return this; }
        public SchemaBuilder SetDocumentation(string documentation) { _documentation = documentation ?? string.Empty; return this; }

        public SchemaBuilder SetSchemaName(string schemaName)
        {
            if (string.IsNullOrEmpty(schemaName) || !char.IsLetter(schemaName[0]) || !schemaName.All(c => char.IsLetterOrDigit(c) || c == '_'))
                throw new Exceptions.ArgumentException("A schema name is a letter followed by letters, digits or underscores.");
            _name = schemaName;
            return this;
        }

        public FieldBuilder AddSimpleField(string fieldName, Type fieldType) => Add(fieldName, ContainerType.Simple, fieldType, null);
        public FieldBuilder AddArrayField(string fieldName, Type fieldType) => Add(fieldName, ContainerType.Array, fieldType, null);
        public FieldBuilder AddMapField(string fieldName, Type keyType, Type valueType) => Add(fieldName, ContainerType.Map, valueType, keyType);

        private FieldBuilder Add(string fieldName, ContainerType containerType, Type valueType, Type keyType)
        {
            if (string.IsNullOrEmpty(fieldName))
                throw new ArgumentNullException(nameof(fieldName));
            if (_fields.Any(f => f.FieldName == fieldName))
                throw new Exceptions.ArgumentException($"The schema already has a field {fieldName}.");
            var field = new Field(fieldName, containerType, valueType ?? throw new ArgumentNullException(nameof(valueType)), keyType);
            _fields.Add(field);
            return new FieldBuilder(field);
        }

        public Schema Finish()
        {
            if (!Ready())
                throw new Exceptions.InvalidOperationException("The schema has no name or is already finished.");
            _finished = true;
            return Schema.Register(new Schema(_guid, _name, _vendorId, _read, _write, _documentation, _fields.ToList()));
        }
    }

    /// <summary>An instance of a schema: a value for each field. Lengths and angles are kept in internal units.</summary>
    public class Entity
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Entity() { }

        public Entity(Schema schema) { Schema = schema ?? throw new ArgumentNullException(nameof(schema)); }

        public Entity(Guid schemaGuid) : this(Schema.Lookup(schemaGuid) ?? throw new ArgumentException("No schema of that GUID.", nameof(schemaGuid))) { }

        public Schema Schema { get; }
        public Guid SchemaGUID => Schema?.GUID ?? Guid.Empty;
        public bool IsValid() => Schema != null;
        /// <summary>
        /// Always true in this stub, unlike Revit, where an entity object can be invalidated and
        /// then reports false.
        /// </summary>
        public bool IsValidObject => true;

        internal Entity Copy()
        {
            var copy = new Entity(Schema);
            foreach (var pair in _values)
                copy._values[pair.Key] = pair.Value;
            return copy;
        }

        public void Set<FieldType>(string fieldName, FieldType value) => Store(fieldName, value);

        public void Set<FieldType>(Field field, FieldType value) => Store(field.FieldName, value);

        public void Set<FieldType>(string fieldName, FieldType value, DisplayUnitType displayUnits) =>
            Store(fieldName, ConvertUnits(value, v => UnitUtils.ConvertToInternalUnits(v, displayUnits)));

        public FieldType Get<FieldType>(string fieldName) => Read<FieldType>(fieldName);

        public FieldType Get<FieldType>(Field field) => Read<FieldType>(field.FieldName);

        public FieldType Get<FieldType>(string fieldName, DisplayUnitType displayUnits) =>
            ConvertUnits(Read<FieldType>(fieldName), v => UnitUtils.ConvertFromInternalUnits(v, displayUnits));

        public void Clear(string fieldName) => _values.Remove(fieldName);

        private void Store<T>(string fieldName, T value)
        {
            var field = FieldOf(fieldName);
            if (field.ContainerType == ContainerType.Simple && value != null && !field.ValueType.IsInstanceOfType(value))
                throw new Exceptions.ArgumentException($"The field {fieldName} holds {field.ValueType.Name}, not {typeof(T).Name}.");
            _values[fieldName] = value;
        }

        /// <summary>The stored value; a field never set reads as the default of its type (an empty list or map for containers).</summary>
        private T Read<T>(string fieldName)
        {
            FieldOf(fieldName);
            if (_values.TryGetValue(fieldName, out var value) && value is T typed)
                return typed;
            if (typeof(T) == typeof(string))
                return (T)(object)string.Empty;
            var type = typeof(T);
            if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(IList<>) || type.GetGenericTypeDefinition() == typeof(IDictionary<,>)))
            {
                var concrete = type.GetGenericTypeDefinition() == typeof(IList<>)
                    ? typeof(List<>).MakeGenericType(type.GetGenericArguments())
                    : typeof(Dictionary<,>).MakeGenericType(type.GetGenericArguments());
                return (T)Activator.CreateInstance(concrete);
            }
            return default;
        }

        private Field FieldOf(string fieldName)
        {
            if (Schema == null)
                throw new Exceptions.InvalidOperationException("The entity is not valid.");
            return Schema.GetField(fieldName) ?? throw new Exceptions.ArgumentException($"The schema has no field {fieldName}.");
        }

        private static T ConvertUnits<T>(T value, Func<double, double> convert)
        {
            switch (value)
            {
                case double d: return (T)(object)convert(d);
                case float f: return (T)(object)(float)convert(f);
                case XYZ xyz: return (T)(object)new XYZ(convert(xyz.X), convert(xyz.Y), convert(xyz.Z));
                case UV uv: return (T)(object)new UV(convert(uv.U), convert(uv.V));
                default: return value;
            }
        }
    }

    public class ExtensibleStorageFilter : ElementQuickFilter
    {
        private readonly Guid _schemaGuid;
        public ExtensibleStorageFilter(Guid schemaGuid) : base(false) { _schemaGuid = schemaGuid; }
        internal override bool Passes(Element element) => element.GetEntitySchemaGuids().Contains(_schemaGuid);
    }
}
