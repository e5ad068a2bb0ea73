// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Analysis
{
    public enum AnalysisDisplayStyleColorSettingsType { GradientColor = 0, SolidColorRanges = 1 }

    public class AnalysisDisplayColorEntry
    {
        public AnalysisDisplayColorEntry(Color color) { Color = color; }
        public AnalysisDisplayColorEntry(Color color, double value) { Color = color; Value = value; IsBound = true; }
        public Color Color { get; set; }
        public double Value { get; set; }
        public bool IsBound { get; }
    }

    public class AnalysisDisplayColorSettings
    {
        private List<AnalysisDisplayColorEntry> _intermediate = new List<AnalysisDisplayColorEntry>();
        public AnalysisDisplayStyleColorSettingsType ColorSettingsType { get; set; } = AnalysisDisplayStyleColorSettingsType.GradientColor;
        public Color MaxColor { get; set; } = new Color(255, 0, 0);
        public Color MinColor { get; set; } = new Color(0, 0, 255);
        public IList<AnalysisDisplayColorEntry> GetIntermediateColors() => _intermediate.ToList();
        public void SetIntermediateColors(IList<AnalysisDisplayColorEntry> map) => _intermediate = map?.ToList() ?? throw new ArgumentNullException(nameof(map));
    }

    public class AnalysisDisplayLegendSettings
    {
        public bool ShowLegend { get; set; } = true;
        public bool ShowDataDescription { get; set; } = true;
        public bool ShowDataName { get; set; } = true;
        public bool ShowUnits { get; set; } = true;
        public int NumberOfSteps { get; set; } = 10;
        public int Rounding { get; set; }
    }

    public class AnalysisDisplayColoredSurfaceSettings
    {
        public bool ShowGridLines { get; set; }
        public bool ShowContourLines { get; set; }
        public Color GridColor { get; set; } = new Color(0, 0, 0);
    }

    public enum AnalysisDisplayStyleMarkerType { Square, Circle, Triangle }

    public class AnalysisDisplayMarkersAndTextSettings
    {
        public double MarkerSize { get; set; } = 1.0 / 12;
        public AnalysisDisplayStyleMarkerType MarkerType { get; set; } = AnalysisDisplayStyleMarkerType.Square;
        public double Rounding { get; set; }
        public ElementId TextTypeId { get; set; } = ElementId.InvalidElementId;
    }

    /// <summary>A named style for showing analysis results: its surface or marker settings, colours and legend.</summary>
    public class AnalysisDisplayStyle : Element
    {
        private AnalysisDisplayStyle() { }

        public AnalysisDisplayColorSettings ColorSettings { get; private set; }
        public AnalysisDisplayLegendSettings LegendSettings { get; private set; }
        public AnalysisDisplayColoredSurfaceSettings ColoredSurfaceSettings { get; private set; }
        public AnalysisDisplayMarkersAndTextSettings MarkersAndTextSettings { get; private set; }
        public bool HasColoredSurfaceSettings() => ColoredSurfaceSettings != null;
        public bool HasMarkersAndTextSettings() => MarkersAndTextSettings != null;

        public static ElementId FindByName(Document document, string name) =>
            document.Elements.OfType<AnalysisDisplayStyle>().FirstOrDefault(s => s.Name == name)?.Id ?? ElementId.InvalidElementId;

        public static AnalysisDisplayStyle CreateAnalysisDisplayStyle(Document document, string name, AnalysisDisplayColoredSurfaceSettings coloredSurfaceSettings,
            AnalysisDisplayColorSettings colorSettings, AnalysisDisplayLegendSettings legendSettings) =>
            Create(document, name, colorSettings, legendSettings, s => s.ColoredSurfaceSettings = coloredSurfaceSettings ?? throw new ArgumentNullException(nameof(coloredSurfaceSettings)));

        public static AnalysisDisplayStyle CreateAnalysisDisplayStyle(Document document, string name, AnalysisDisplayMarkersAndTextSettings markersAndTextSettings,
            AnalysisDisplayColorSettings colorSettings, AnalysisDisplayLegendSettings legendSettings) =>
            Create(document, name, colorSettings, legendSettings, s => s.MarkersAndTextSettings = markersAndTextSettings ?? throw new ArgumentNullException(nameof(markersAndTextSettings)));

        private static AnalysisDisplayStyle Create(Document document, string name, AnalysisDisplayColorSettings colorSettings,
            AnalysisDisplayLegendSettings legendSettings, Action<AnalysisDisplayStyle> settings)
        {
            if (FindByName(document, name) != ElementId.InvalidElementId)
                throw new Exceptions.ArgumentException("A display style of this name already exists.");
            var style = new AnalysisDisplayStyle
            {
                ColorSettings = colorSettings ?? throw new ArgumentNullException(nameof(colorSettings)),
                LegendSettings = legendSettings ?? throw new ArgumentNullException(nameof(legendSettings)),
            };
            settings(style);
            document.AddElement(style);
            style.Name = name;
            return style;
        }
    }

    public class AnalysisResultSchema
    {
        private List<string> _unitNames = new List<string>();
        private List<double> _multipliers = new List<double>();

        public AnalysisResultSchema(string name, string description)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
            Description = description ?? string.Empty;
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public int CurrentUnits { get; set; }

        public void SetUnits(IList<string> names, IList<double> multipliers)
        {
            if (names == null || multipliers == null || names.Count != multipliers.Count || names.Count == 0)
                throw new ArgumentException("The unit names and multipliers must pair up.");
            _unitNames = names.ToList();
            _multipliers = multipliers.ToList();
        }

        public IList<string> GetUnitNames() => _unitNames.ToList();
        public IList<double> GetUnitMultipliers() => _multipliers.ToList();
    }

    public class ValueAtPoint
    {
        public ValueAtPoint(IList<double> values) { Values = values?.ToList() ?? throw new ArgumentNullException(nameof(values)); }
        internal List<double> Values { get; }
        public IList<double> GetValues() => Values.ToList();
    }

    public class FieldValues
    {
        public FieldValues(IList<ValueAtPoint> values) { Values = values?.ToList() ?? throw new ArgumentNullException(nameof(values)); }
        internal List<ValueAtPoint> Values { get; }
    }

    public abstract class FieldDomainPoints
    {
        internal abstract int Count { get; }
    }

    public class FieldDomainPointsByUV : FieldDomainPoints
    {
        public FieldDomainPointsByUV(IList<UV> points) { Points = points?.ToList() ?? throw new ArgumentNullException(nameof(points)); }
        internal List<UV> Points { get; }
        internal override int Count => Points.Count;
    }

    public class FieldDomainPointsByXYZ : FieldDomainPoints
    {
        public FieldDomainPointsByXYZ(IList<XYZ> points) { Points = points?.ToList() ?? throw new ArgumentNullException(nameof(points)); }
        internal List<XYZ> Points { get; }
        internal override int Count => Points.Count;
    }

    /// <summary>The analysis results shown in one view: primitives (faces or point sets) with values per registered result.</summary>
    public class SpatialFieldManager : Element
    {
        private readonly Dictionary<int, Face> _primitives = new Dictionary<int, Face>();
        private readonly Dictionary<Tuple<int, int>, Tuple<FieldDomainPoints, FieldValues>> _values = new Dictionary<Tuple<int, int>, Tuple<FieldDomainPoints, FieldValues>>();
        private readonly List<AnalysisResultSchema> _results = new List<AnalysisResultSchema>();
        private int _nextPrimitive;

        private SpatialFieldManager(View view, int numberOfMeasurements)
        {
            View = view;
            NumberOfMeasurements = numberOfMeasurements;
            OwnerViewId = view.Id;
        }

        internal View View { get; }
        public int NumberOfMeasurements { get; }

        public static SpatialFieldManager GetSpatialFieldManager(View view) =>
            view.Document.Elements.OfType<SpatialFieldManager>().FirstOrDefault(m => m.View == view);

        public static SpatialFieldManager CreateSpatialFieldManager(View view, int numberOfMeasurements)
        {
            if (numberOfMeasurements < 1)
                throw new ArgumentOutOfRangeException(nameof(numberOfMeasurements));
            if (GetSpatialFieldManager(view) != null)
                throw new Exceptions.InvalidOperationException("The view already has a spatial field manager.");
            return view.Document.AddElement(new SpatialFieldManager(view, numberOfMeasurements));
        }

        public int AddSpatialFieldPrimitive()
        {
            _primitives[_nextPrimitive] = null;
            return _nextPrimitive++;
        }

        public int AddSpatialFieldPrimitive(Face face, Transform transform)
        {
            // The transform is dropped and the face is kept as given. Revit applies the transform
            // to the face that carries the results.
            _primitives[_nextPrimitive] = face ?? throw new ArgumentNullException(nameof(face));
            return _nextPrimitive++;
        }

        public int AddSpatialFieldPrimitive(Reference reference) => AddSpatialFieldPrimitive(reference.GeometryObject as Face ?? throw new ArgumentException("Not a face reference.", nameof(reference)), Transform.Identity);

        public void RemoveSpatialFieldPrimitive(int index)
        {
            if (!_primitives.Remove(index))
                throw new ArgumentException("No primitive of that index.", nameof(index));
            foreach (var key in _values.Keys.Where(k => k.Item1 == index).ToList())
                _values.Remove(key);
        }

        public IList<int> GetSpatialFieldPrimitives() => _primitives.Keys.ToList();

        public void Clear()
        {
            _primitives.Clear();
            _values.Clear();
        }

        public bool IsResultSchemaNameUnique(string name, int resultIndexToSkip) =>
            !_results.Where((r, i) => i != resultIndexToSkip).Any(r => r.Name == name);

        public int RegisterResult(AnalysisResultSchema resultSchema)
        {
            if (!IsResultSchemaNameUnique(resultSchema.Name, -1))
                throw new Exceptions.ArgumentException("A result of this name is already registered.");
            _results.Add(resultSchema);
            return _results.Count - 1;
        }

        public IList<int> GetRegisteredResults() => Enumerable.Range(0, _results.Count).ToList();
        public AnalysisResultSchema GetResultSchema(int idx) => _results[idx];
        /// <summary>
        /// This stub does no name check here, and any schema may replace the one at idx. Revit
        /// throws when another registered result already has the new schema's name, which is what
        /// IsResultSchemaNameUnique with resultIndexToSkip tests for.
        /// </summary>
        public void SetResultSchema(int idx, AnalysisResultSchema resultSchema) => _results[idx] = resultSchema;

        public void UpdateSpatialFieldPrimitive(int idx, FieldDomainPoints fieldDomainPoints, FieldValues fieldValues, int resultIndex)
        {
            if (!_primitives.ContainsKey(idx))
                throw new ArgumentException("No primitive of that index.", nameof(idx));
            if (resultIndex < 0 || resultIndex >= _results.Count)
                throw new ArgumentOutOfRangeException(nameof(resultIndex));
            if (fieldDomainPoints.Count != fieldValues.Values.Count)
                throw new ArgumentException("There must be a value for each point.");
            if (fieldValues.Values.Any(v => v.Values.Count != NumberOfMeasurements))
                throw new ArgumentException("Each value must have one number per measurement.");
            _values[Tuple.Create(idx, resultIndex)] = Tuple.Create(fieldDomainPoints, fieldValues);
        }
    }
}
