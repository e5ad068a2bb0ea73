// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// An element of a document. The document gives it its id when it is added; its parameters, extensible
    /// storage entities and location live on the element, and every change is undone when the transaction rolls back.
    /// </summary>
    public class Element : IDisposable
    {
        private readonly List<Parameter> _parameters = new List<Parameter>();
        private readonly Dictionary<Guid, Entity> _entities = new Dictionary<Guid, Entity>();
        private string _name = string.Empty;
        private Location _location;
        private ElementId _typeId = ElementId.InvalidElementId;

        protected Element() { }

        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public Document Document { get; internal set; }
        public string UniqueId { get; internal set; } = string.Empty;
        public bool IsValidObject => Document != null && Document.Contains(this);

        public virtual string Name
        {
            get => _name;
            set
            {
                var old = _name;
                RecordChange(() => _name = old);
                _name = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public Category Category { get; internal set; }

        public Location Location
        {
            get => _location;
            internal set => _location = value;
        }

        public ElementId LevelId { get; internal set; } = ElementId.InvalidElementId;
        public ElementId GroupId { get; internal set; } = ElementId.InvalidElementId;
        public ElementId OwnerViewId { get; internal set; } = ElementId.InvalidElementId;
        public bool ViewSpecific => OwnerViewId != ElementId.InvalidElementId;

        public ElementId GetTypeId() => _typeId;
        internal void SetTypeId(ElementId typeId) => _typeId = typeId ?? ElementId.InvalidElementId;
        public void ChangeTypeId(ElementId typeId)
        {
            var old = _typeId;
            RecordChange(() => _typeId = old);
            _typeId = typeId ?? throw new ArgumentNullException(nameof(typeId));
        }

        public ParameterSet Parameters
        {
            get
            {
                var set = new ParameterSet();
                foreach (var parameter in _parameters)
                    set.Insert(parameter);
                return set;
            }
        }

        public ParameterMap ParametersMap
        {
            get
            {
                var map = new ParameterMap();
                foreach (var parameter in _parameters)
                    if (!map.Contains(parameter.Definition.Name))
                        map.Insert(parameter.Definition.Name, parameter);
                return map;
            }
        }

        public IList<Parameter> GetOrderedParameters() => _parameters.ToList();

        /// <summary>The built-in parameter of this element; one is made, without a value, the first time it is asked for.</summary>
        public Parameter get_Parameter(BuiltInParameter parameterId)
        {
            var found = _parameters.FirstOrDefault(p => p.Definition is InternalDefinition d && d.BuiltInParameter == parameterId);
            if (found != null)
                return found;
            var parameter = new Parameter(this, new InternalDefinition(parameterId), BuiltInParameterInfo.StorageTypeOf(parameterId));
            _parameters.Add(parameter);
            return parameter;
        }

        /// <summary>The shared parameter with this GUID: one the element holds, or one bound to its category in the document.</summary>
        public Parameter get_Parameter(Guid guid)
        {
            var found = _parameters.FirstOrDefault(p => p.IsShared && p.GUID == guid);
            if (found != null)
                return found;
            var definition = Document?.ParameterBindings.FindBoundDefinition(this, d => d is ExternalDefinition e && e.GUID == guid);
            return definition == null ? null : AddParameter(definition);
        }

        public Parameter get_Parameter(Definition definition)
        {
            if (definition == null)
                throw new ArgumentNullException(nameof(definition));
            if (definition is InternalDefinition internalDefinition && internalDefinition.BuiltInParameter != BuiltInParameter.INVALID)
                return get_Parameter(internalDefinition.BuiltInParameter);
            if (definition is ExternalDefinition externalDefinition)
                return get_Parameter(externalDefinition.GUID);
            return _parameters.FirstOrDefault(p => ReferenceEquals(p.Definition, definition));
        }

        public Parameter LookupParameter(string name)
        {
            var found = _parameters.FirstOrDefault(p => p.Definition.Name == name);
            if (found != null)
                return found;
            var definition = Document?.ParameterBindings.FindBoundDefinition(this, d => d.Name == name);
            return definition == null ? null : AddParameter(definition);
        }

        public IList<Parameter> GetParameters(string name) => _parameters.Where(p => p.Definition.Name == name).ToList();

        /// <summary>Adds a parameter of the given definition to this element (the stand-in's way to give an element its data).</summary>
        public Parameter AddParameter(Definition definition)
        {
            var parameter = new Parameter(this, definition, definition.StorageType);
            _parameters.Add(parameter);
            return parameter;
        }

        internal Parameter FindParameter(Func<Parameter, bool> predicate) => _parameters.FirstOrDefault(predicate);

        /// <summary>The box of this element's geometry, or its location's point when it has no geometry; null when it has neither.</summary>
        public virtual BoundingBoxXYZ get_BoundingBox(View view)
        {
            var solids = GetSolids().ToList();
            if (solids.Count > 0)
            {
                var boxes = solids.Select(s => s.GetBoundingBox()).ToList();
                var min = boxes.Select(b => b.Transform.OfPoint(b.Min)).Aggregate(BoundingBoxXYZ.Min3);
                var max = boxes.Select(b => b.Transform.OfPoint(b.Max)).Aggregate(BoundingBoxXYZ.Max3);
                return new BoundingBoxXYZ { Min = min, Max = max };
            }
            switch (Location)
            {
                case LocationPoint point:
                    return new BoundingBoxXYZ { Min = point.Point, Max = point.Point };
                case LocationCurve curve:
                    var a = curve.Curve.GetEndPoint(0);
                    var b = curve.Curve.GetEndPoint(1);
                    return new BoundingBoxXYZ { Min = BoundingBoxXYZ.Min3(a, b), Max = BoundingBoxXYZ.Max3(a, b) };
                default:
                    return null;
            }
        }

        /// <summary>The geometry the element holds, or null when it has none.</summary>
        public GeometryElement get_Geometry(Options options)
        {
            var objects = GetGeometryObjects();
            return objects.Count == 0 ? null : new GeometryElement(objects);
        }

        public GeometryObject GetGeometryObjectFromReference(Reference reference)
        {
            if (reference == null)
                throw new ArgumentNullException(nameof(reference));
            return reference.GeometryObject ?? get_Geometry(new Options());
        }

        internal virtual List<GeometryObject> GetGeometryObjects() => new List<GeometryObject>();

        internal IEnumerable<Solid> GetSolids()
        {
            foreach (var geometryObject in GetGeometryObjects())
            {
                if (geometryObject is Solid solid)
                    yield return solid;
                else if (geometryObject is GeometryInstance instance)
                    foreach (var inner in instance.GetInstanceGeometry().OfType<Solid>())
                        yield return inner;
            }
        }

        public Entity GetEntity(Schema schema)
        {
            if (schema == null)
                throw new ArgumentNullException(nameof(schema));
            return _entities.TryGetValue(schema.GUID, out var entity) ? entity.Copy() : new Entity();
        }

        public void SetEntity(Entity entity)
        {
            if (entity == null || !entity.IsValid())
                throw new ArgumentException("The entity is not valid.", nameof(entity));
            var guid = entity.Schema.GUID;
            var had = _entities.TryGetValue(guid, out var old);
            Document?.RecordChange(() => { if (had) _entities[guid] = old; else _entities.Remove(guid); });
            _entities[guid] = entity.Copy();
        }

        public bool DeleteEntity(Schema schema)
        {
            if (!_entities.TryGetValue(schema.GUID, out var old))
                return false;
            Document?.RecordChange(() => _entities[schema.GUID] = old);
            return _entities.Remove(schema.GUID);
        }

        public IList<Guid> GetEntitySchemaGuids() => _entities.Keys.ToList();

        /// <summary>Records how to undo a change of this element, so that a rollback of the open transaction restores it.</summary>
        protected internal void RecordChange(Action undo) => Document?.RecordChange(undo);

        public void Dispose() { }

        public override string ToString() => $"{GetType().Name} {Id} {Name}";
    }
}
