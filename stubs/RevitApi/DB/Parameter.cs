// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum StorageType { None = 0, Integer = 1, Double = 2, String = 3, ElementId = 4 }

    /// <summary>A value of an element, of one storage type; setting it is a change of the model.</summary>
    public class Parameter
    {
        private object _value;

        internal Parameter(Element element, Definition definition, StorageType storageType)
        {
            Element = element;
            Definition = definition ?? throw new ArgumentNullException(nameof(definition));
            StorageType = storageType;
        }

        public Element Element { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool IsShared => Definition is ExternalDefinition;
        public Guid GUID => Definition is ExternalDefinition e ? e.GUID : throw new Exceptions.InvalidOperationException("The parameter is not shared.");
        public ElementId Id => Definition is InternalDefinition d ? new ElementId(d.BuiltInParameter) : ElementId.InvalidElementId;
        public bool IsReadOnly => Definition is InternalDefinition d && BuiltInParameterInfo.IsReadOnly(d.BuiltInParameter);
        public bool UserModifiable => !IsReadOnly;
        public bool HasValue => _value != null;

        public double AsDouble() => StorageType == StorageType.Double && _value is double d ? d : 0.0;
        public int AsInteger() => StorageType == StorageType.Integer && _value is int i ? i : 0;
        public string AsString() => StorageType == StorageType.String ? _value as string : null;
        public ElementId AsElementId() => StorageType == StorageType.ElementId && _value is ElementId id ? id : ElementId.InvalidElementId;

        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Double: return HasValue ? AsDouble().ToString(CultureInfo.CurrentCulture) : null;
                case StorageType.Integer: return HasValue ? AsInteger().ToString(CultureInfo.CurrentCulture) : null;
                case StorageType.ElementId:
                    var id = AsElementId();
                    return Element?.Document?.GetElement(id)?.Name ?? (HasValue ? id.ToString() : null);
                default: return AsString();
            }
        }

        public bool Set(double value) => SetValue(StorageType.Double, value);
        public bool Set(int value) => SetValue(StorageType.Integer, value);
        public bool Set(string value) => SetValue(StorageType.String, value);
        public bool Set(ElementId value) => SetValue(StorageType.ElementId, value ?? throw new ArgumentNullException(nameof(value)));

        /// <summary>Sets a value from text, as typed in the host's properties.</summary>
        public bool SetValueString(string text)
        {
            switch (StorageType)
            {
                case StorageType.Double:
                    return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out var d) && Set(d);
                case StorageType.Integer:
                    return int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out var i) && Set(i);
                case StorageType.String:
                    return Set(text);
                default:
                    return false;
            }
        }

        private bool SetValue(StorageType type, object value)
        {
            if (IsReadOnly)
                throw new Exceptions.InvalidOperationException($"The parameter {Definition.Name} is read-only.");
            if (type != StorageType)
                throw new Exceptions.InvalidOperationException($"The parameter {Definition.Name} holds {StorageType}, not {type}.");
            var old = _value;
            Element?.RecordChange(() => _value = old);
            _value = value;
            return true;
        }

        /// <summary>Gives a read-only parameter its value (for the values the host computes).</summary>
        internal void SetComputed(object value) => _value = value;
    }

    /// <summary>The definition of a parameter: its name and the type of its values.</summary>
    public abstract class Definition
    {
        protected Definition(string name, StorageType storageType)
        {
            Name = name;
            StorageType = storageType;
        }

        public string Name { get; }
        internal StorageType StorageType { get; }
        public BuiltInParameterGroup ParameterGroup { get; internal set; } = BuiltInParameterGroup.INVALID;
        public ParameterType ParameterType { get; internal set; } = ParameterType.Invalid;
        public ForgeTypeId GetDataType() => new ForgeTypeId("parameter:" + ParameterType);
    }

    /// <summary>The definition of a built-in or family parameter.</summary>
    public class InternalDefinition : Definition
    {
        internal InternalDefinition(BuiltInParameter parameter)
            : base(parameter.ToString(), BuiltInParameterInfo.StorageTypeOf(parameter))
        {
            BuiltInParameter = parameter;
        }

        internal InternalDefinition(string name, ParameterType type)
            : base(name, BuiltInParameterInfo.StorageTypeOf(type))
        {
            BuiltInParameter = BuiltInParameter.INVALID;
            ParameterType = type;
        }

        public BuiltInParameter BuiltInParameter { get; }
        public bool Visible => true;
    }

    /// <summary>The definition of a shared parameter, from a shared parameter file.</summary>
    public class ExternalDefinition : Definition
    {
        internal ExternalDefinition(Guid guid, string name, ParameterType type, DefinitionGroup ownerGroup, string description, bool visible, bool userModifiable)
            : base(name, BuiltInParameterInfo.StorageTypeOf(type))
        {
            GUID = guid;
            ParameterType = type;
            OwnerGroup = ownerGroup;
            Description = description ?? string.Empty;
            Visible = visible;
            UserModifiable = userModifiable;
        }

        public Guid GUID { get; }
        public DefinitionGroup OwnerGroup { get; }
        public string Description { get; }
        public bool Visible { get; }
        public bool UserModifiable { get; }
    }

    public class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ParameterType type) { Name = name; Type = type; }
        public string Name { get; set; }
        public ParameterType Type { get; set; }
        public Guid GUID { get; set; } = Guid.NewGuid();
        public string Description { get; set; } = string.Empty;
        public bool Visible { get; set; } = true;
        public bool UserModifiable { get; set; } = true;
    }

    /// <summary>The definitions of one group of a shared parameter file.</summary>
    public class Definitions : IEnumerable<Definition>
    {
        private readonly List<Definition> _items = new List<Definition>();
        private readonly DefinitionGroup _group;
        internal Definitions(DefinitionGroup group) { _group = group; }
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public Definition get_Item(string name) => _items.FirstOrDefault(d => d.Name == name);
        internal void Add(Definition definition) => _items.Add(definition);

        public Definition Create(ExternalDefinitionCreationOptions options)
        {
            var definition = new ExternalDefinition(options.GUID, options.Name, options.Type, _group, options.Description, options.Visible, options.UserModifiable);
            _items.Add(definition);
            _group.File.Write();
            return definition;
        }

        public IEnumerator<Definition> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DefinitionGroup
    {
        internal DefinitionGroup(DefinitionFile file, int id, string name)
        {
            File = file;
            Id = id;
            Name = name;
            Definitions = new Definitions(this);
        }

        internal DefinitionFile File { get; }
        internal int Id { get; }
        public string Name { get; }
        public Definitions Definitions { get; }
    }

    public class DefinitionGroups : IEnumerable<DefinitionGroup>
    {
        private readonly List<DefinitionGroup> _groups = new List<DefinitionGroup>();
        private readonly DefinitionFile _file;
        internal DefinitionGroups(DefinitionFile file) { _file = file; }
        public int Size => _groups.Count;
        public DefinitionGroup get_Item(string name) => _groups.FirstOrDefault(g => g.Name == name);
        internal void Add(DefinitionGroup group) => _groups.Add(group);

        public DefinitionGroup Create(string name)
        {
            var group = new DefinitionGroup(_file, _groups.Count == 0 ? 1 : _groups.Max(g => g.Id) + 1, name);
            _groups.Add(group);
            _file.Write();
            return group;
        }

        public IEnumerator<DefinitionGroup> GetEnumerator() => _groups.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// A shared parameter file: tab-separated lines, "*GROUP ID NAME" and "*PARAM GUID NAME DATATYPE DATACATEGORY GROUP VISIBLE
    /// DESCRIPTION USERMODIFIABLE" headers, then "GROUP" and "PARAM" rows.
    /// </summary>
    public class DefinitionFile
    {
        private DefinitionFile(string filename)
        {
            Filename = filename;
            Groups = new DefinitionGroups(this);
        }

        public string Filename { get; }
        public DefinitionGroups Groups { get; }

        internal static DefinitionFile Read(string filename)
        {
            var file = new DefinitionFile(filename);
            var groupsById = new Dictionary<int, DefinitionGroup>();
            foreach (var line in System.IO.File.ReadAllLines(filename))
            {
                var cells = line.Split('\t');
                if (cells.Length >= 3 && cells[0] == "GROUP" && int.TryParse(cells[1], out var groupId))
                {
                    var group = new DefinitionGroup(file, groupId, cells[2]);
                    groupsById[groupId] = group;
                    file.Groups.Add(group);
                }
                else if (cells.Length >= 6 && cells[0] == "PARAM" && Guid.TryParse(cells[1], out var guid)
                         && int.TryParse(cells[5], out var ownerId) && groupsById.TryGetValue(ownerId, out var owner))
                {
                    var type = ParseType(cells[3]);
                    bool visible = cells.Length < 7 || cells[6] != "0";
                    string description = cells.Length >= 8 ? cells[7] : string.Empty;
                    bool modifiable = cells.Length < 9 || cells[8] != "0";
                    owner.Definitions.Add(new ExternalDefinition(guid, cells[2], type, owner, description, visible, modifiable));
                }
            }
            return file;
        }

        private static ParameterType ParseType(string dataType)
        {
            switch (dataType.ToUpperInvariant())
            {
                case "TEXT": return ParameterType.Text;
                case "INTEGER": return ParameterType.Integer;
                case "NUMBER": return ParameterType.Number;
                case "LENGTH": return ParameterType.Length;
                case "AREA": return ParameterType.Area;
                case "VOLUME": return ParameterType.Volume;
                case "ANGLE": return ParameterType.Angle;
                case "YESNO": return ParameterType.YesNo;
                case "MATERIAL": return ParameterType.Material;
                case "URL": return ParameterType.URL;
                case "MULTILINETEXT": return ParameterType.MultilineText;
                default: return ParameterType.Number;
            }
        }

        internal void Write()
        {
            var lines = new List<string>
            {
                "# This is a Revit shared parameter file.",
                "# Do not edit manually.",
                "*META\tVERSION\tMINVERSION",
                "META\t2\t1",
                "*GROUP\tID\tNAME",
            };
            lines.AddRange(Groups.Select(g => $"GROUP\t{g.Id}\t{g.Name}"));
            lines.Add("*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE");
            foreach (var group in Groups)
                foreach (var definition in group.Definitions.OfType<ExternalDefinition>())
                    lines.Add($"PARAM\t{definition.GUID}\t{definition.Name}\t{definition.ParameterType.ToString().ToUpperInvariant()}\t\t{group.Id}\t{(definition.Visible ? 1 : 0)}\t{definition.Description}\t{(definition.UserModifiable ? 1 : 0)}");
            System.IO.File.WriteAllLines(Filename, lines);
        }
    }

    /// <summary>Binds a parameter definition to categories, for instances or for types.</summary>
    public abstract class Binding
    {
    }

    public abstract class ElementBinding : Binding
    {
        protected ElementBinding(CategorySet categories) { Categories = categories ?? new CategorySet(); }
        public CategorySet Categories { get; set; }
    }

    public class InstanceBinding : ElementBinding
    {
        public InstanceBinding() : base(new CategorySet()) { }
        public InstanceBinding(CategorySet categories) : base(categories) { }
    }

    public class TypeBinding : ElementBinding
    {
        public TypeBinding() : base(new CategorySet()) { }
        public TypeBinding(CategorySet categories) : base(categories) { }
    }

    /// <summary>The project's parameter bindings: which definitions its elements of which categories carry.</summary>
    public class BindingMap : IEnumerable
    {
        private readonly Document _document;
        private readonly List<KeyValuePair<Definition, Binding>> _items = new List<KeyValuePair<Definition, Binding>>();

        internal BindingMap(Document document) { _document = document; }

        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;

        public bool Contains(Definition key) => _items.Any(p => SameDefinition(p.Key, key));
        public Binding get_Item(Definition key) => _items.FirstOrDefault(p => SameDefinition(p.Key, key)).Value;

        public bool Insert(Definition key, Binding item) => Insert(key, item, BuiltInParameterGroup.INVALID);

        public bool Insert(Definition key, Binding item, BuiltInParameterGroup parameterGroup)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            if (item == null) throw new ArgumentNullException(nameof(item));
            if (Contains(key))
                return false;
            var pair = new KeyValuePair<Definition, Binding>(key, item);
            _document.RecordChange(() => _items.Remove(pair));
            _items.Add(pair);
            return true;
        }

        public bool ReInsert(Definition key, Binding item) => ReInsert(key, item, BuiltInParameterGroup.INVALID);

        public bool ReInsert(Definition key, Binding item, BuiltInParameterGroup parameterGroup)
        {
            if (!Contains(key))
                return false;
            Remove(key);
            return Insert(key, item, parameterGroup);
        }

        public bool Remove(Definition key)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            int index = _items.FindIndex(p => SameDefinition(p.Key, key));
            if (index < 0)
                return false;
            var pair = _items[index];
            _document.RecordChange(() => _items.Insert(index, pair));
            _items.RemoveAt(index);
            return true;
        }

        public void Clear()
        {
            var old = _items.ToList();
            _document.RecordChange(() => { _items.Clear(); _items.AddRange(old); });
            _items.Clear();
        }

        /// <summary>A bound definition, matching the predicate, that applies to the element's category (or its type's, for type bindings).</summary>
        internal Definition FindBoundDefinition(Element element, Func<Definition, bool> predicate)
        {
            var category = element.Category;
            if (category == null)
                return null;
            bool isType = element is ElementType;
            foreach (var pair in _items)
            {
                if (!predicate(pair.Key))
                    continue;
                if (pair.Value is InstanceBinding instance && !isType && instance.Categories.Contains(category))
                    return pair.Key;
                if (pair.Value is TypeBinding type && isType && type.Categories.Contains(category))
                    return pair.Key;
            }
            return null;
        }

        private static bool SameDefinition(Definition a, Definition b) =>
            ReferenceEquals(a, b) || (a is ExternalDefinition ea && b is ExternalDefinition eb && ea.GUID == eb.GUID)
                                  || (a is InternalDefinition ia && b is InternalDefinition ib && ia.Name == ib.Name);

        public IEnumerator GetEnumerator() => _items.Select(p => p.Value).GetEnumerator();

        public DefinitionBindingMapIterator ForwardIterator() => new DefinitionBindingMapIterator(_items);
    }

    public class DefinitionBindingMapIterator
    {
        private readonly List<KeyValuePair<Definition, Binding>> _items;
        private int _index = -1;
        internal DefinitionBindingMapIterator(List<KeyValuePair<Definition, Binding>> items) { _items = items.ToList(); }
        public bool MoveNext() => ++_index < _items.Count;
        public void Reset() => _index = -1;
        public Definition Key => _items[_index].Key;
        public object Current => _items[_index].Value;
    }

    /// <summary>The parameters of an element.</summary>
    public class ParameterSet : IEnumerable
    {
        private readonly List<Parameter> _items = new List<Parameter>();
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public bool Insert(Parameter item) { if (_items.Contains(item)) return false; _items.Add(item); return true; }
        public bool Contains(Parameter item) => _items.Contains(item);
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
        public ParameterSetIterator ForwardIterator() => new ParameterSetIterator(_items);
    }

    public class ParameterSetIterator : IEnumerator
    {
        private readonly List<Parameter> _items;
        private int _index = -1;
        internal ParameterSetIterator(List<Parameter> items) { _items = items; }
        public object Current => _items[_index];
        public bool MoveNext() => ++_index < _items.Count;
        public void Reset() => _index = -1;
    }

    /// <summary>The parameters of an element by name.</summary>
    public class ParameterMap : IEnumerable
    {
        private readonly Dictionary<string, Parameter> _items = new Dictionary<string, Parameter>();
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public bool Contains(string key) => _items.ContainsKey(key);
        public Parameter get_Item(string key) => _items.TryGetValue(key, out var p) ? p : null;
        public bool Insert(string key, Parameter item) { if (_items.ContainsKey(key)) return false; _items.Add(key, item); return true; }
        public IEnumerator GetEnumerator() => _items.Values.GetEnumerator();
    }
}
