// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>A parameter of a family document; each family type holds a value of it.</summary>
    public class FamilyParameter
    {
        internal FamilyParameter(Definition definition, bool isInstance)
        {
            Definition = definition;
            IsInstance = isInstance;
        }

        public Definition Definition { get; }
        public bool IsInstance { get; }
        public bool IsShared => Definition is ExternalDefinition;
        public Guid GUID => Definition is ExternalDefinition e ? e.GUID : throw new Exceptions.InvalidOperationException("The parameter is not shared.");
        public StorageType StorageType => Definition.StorageType;
    }

    /// <summary>A type of a family document: its values of the family parameters.</summary>
    public class FamilyType
    {
        private readonly Dictionary<FamilyParameter, object> _values = new Dictionary<FamilyParameter, object>();
        internal FamilyType(string name) { Name = name; }
        public string Name { get; internal set; }
        public bool HasValue(FamilyParameter parameter) => _values.ContainsKey(parameter);
        public double? AsDouble(FamilyParameter parameter) => _values.TryGetValue(parameter, out var v) && v is double d ? d : (double?)null;
        public int? AsInteger(FamilyParameter parameter) => _values.TryGetValue(parameter, out var v) && v is int i ? i : (int?)null;
        public string AsString(FamilyParameter parameter) => _values.TryGetValue(parameter, out var v) ? v as string : null;
        public ElementId AsElementId(FamilyParameter parameter) => _values.TryGetValue(parameter, out var v) ? v as ElementId : null;
        internal object Get(FamilyParameter parameter) => _values.TryGetValue(parameter, out var v) ? v : null;
        internal void Set(FamilyParameter parameter, object value) => _values[parameter] = value;
        internal void Remove(FamilyParameter parameter) => _values.Remove(parameter);
    }

    public class FamilyTypeSet : IEnumerable
    {
        private readonly List<FamilyType> _items;
        internal FamilyTypeSet(IEnumerable<FamilyType> items) { _items = items.ToList(); }
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class FamilyParameterSet : IEnumerable
    {
        private readonly List<FamilyParameter> _items;
        internal FamilyParameterSet(IEnumerable<FamilyParameter> items) { _items = items.ToList(); }
        public int Size => _items.Count;
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    /// <summary>The parameters and types of a family document; values are set on the current type.</summary>
    public class FamilyManager
    {
        private readonly Document _document;
        private readonly List<FamilyParameter> _parameters = new List<FamilyParameter>();
        private readonly List<FamilyType> _types = new List<FamilyType>();

        internal FamilyManager(Document document) { _document = document; }

        public FamilyTypeSet Types => new FamilyTypeSet(_types);
        public FamilyParameterSet Parameters => new FamilyParameterSet(_parameters);
        public IList<FamilyParameter> GetParameters() => _parameters.ToList();
        public FamilyType CurrentType { get; set; }

        public FamilyParameter AddParameter(string parameterName, BuiltInParameterGroup parameterGroup, ParameterType parameterType, bool isInstance)
        {
            if (get_Parameter(parameterName) != null)
                throw new Exceptions.InvalidOperationException($"The family already has a parameter {parameterName}.");
            var definition = new InternalDefinition(parameterName, parameterType) { ParameterGroup = parameterGroup };
            return Add(new FamilyParameter(definition, isInstance));
        }

        public FamilyParameter AddParameter(ExternalDefinition familyDefinition, BuiltInParameterGroup parameterGroup, bool isInstance)
        {
            if (get_Parameter(familyDefinition) != null)
                throw new Exceptions.InvalidOperationException($"The family already has the shared parameter {familyDefinition.Name}.");
            return Add(new FamilyParameter(familyDefinition, isInstance));
        }

        private FamilyParameter Add(FamilyParameter parameter)
        {
            _document.RecordChange(() => _parameters.Remove(parameter));
            _parameters.Add(parameter);
            return parameter;
        }

        public void RemoveParameter(FamilyParameter familyParameter)
        {
            int index = _parameters.IndexOf(familyParameter);
            if (index < 0)
                throw new ArgumentException("The parameter is not of this family.", nameof(familyParameter));
            _document.RecordChange(() => _parameters.Insert(index, familyParameter));
            _parameters.RemoveAt(index);
            foreach (var type in _types)
                type.Remove(familyParameter);
        }

        public FamilyParameter get_Parameter(string name) => _parameters.FirstOrDefault(p => p.Definition.Name == name);

        public FamilyParameter get_Parameter(Definition definition) =>
            definition is ExternalDefinition external
                ? _parameters.FirstOrDefault(p => p.Definition is ExternalDefinition e && e.GUID == external.GUID)
                : _parameters.FirstOrDefault(p => ReferenceEquals(p.Definition, definition) || p.Definition.Name == definition?.Name);

        public FamilyParameter get_Parameter(Guid guid) => _parameters.FirstOrDefault(p => p.Definition is ExternalDefinition e && e.GUID == guid);

        public FamilyType NewType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
                throw new ArgumentNullException(nameof(typeName));
            if (_types.Any(t => t.Name == typeName))
                throw new Exceptions.ArgumentException($"The family already has a type {typeName}.");
            var type = new FamilyType(typeName);
            var current = CurrentType;
            _document.RecordChange(() => { _types.Remove(type); CurrentType = current; });
            if (current != null)
                foreach (var parameter in _parameters)
                    if (current.HasValue(parameter))
                        type.Set(parameter, current.Get(parameter));
            _types.Add(type);
            CurrentType = type;
            return type;
        }

        public void Set(FamilyParameter familyParameter, double value) => SetValue(familyParameter, StorageType.Double, value);
        public void Set(FamilyParameter familyParameter, int value) => SetValue(familyParameter, StorageType.Integer, value);
        public void Set(FamilyParameter familyParameter, string value) => SetValue(familyParameter, StorageType.String, value);
        public void Set(FamilyParameter familyParameter, ElementId value) => SetValue(familyParameter, StorageType.ElementId, value);

        private void SetValue(FamilyParameter parameter, StorageType type, object value)
        {
            if (parameter == null)
                throw new ArgumentNullException(nameof(parameter));
            if (CurrentType == null)
                throw new Exceptions.InvalidOperationException("The family has no current type; make one with NewType.");
            if (parameter.StorageType != type)
                throw new Exceptions.ArgumentException($"The parameter {parameter.Definition.Name} holds {parameter.StorageType}, not {type}.");
            var target = CurrentType;
            var old = target.Get(parameter);
            bool had = target.HasValue(parameter);
            _document.RecordChange(() => { if (had) target.Set(parameter, old); else target.Remove(parameter); });
            target.Set(parameter, value);
        }
    }
}
