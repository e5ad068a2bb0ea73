// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>A planar polygon face given by its outer loop of vertices.</summary>
    public class TessellatedFace
    {
        public TessellatedFace(IList<XYZ> outerLoopVertices, ElementId materialId)
            : this(new List<IList<XYZ>> { outerLoopVertices ?? throw new ArgumentNullException(nameof(outerLoopVertices)) }, materialId)
        {
        }

        public TessellatedFace(IList<IList<XYZ>> loopVertices, ElementId materialId)
        {
            Loops = loopVertices.Select(l => l.ToList()).ToList();
            MaterialId = materialId ?? ElementId.InvalidElementId;
        }

        internal List<List<XYZ>> Loops { get; }
        public ElementId MaterialId { get; set; }
        public IList<IList<XYZ>> GetBoundaryLoops() => Loops.Select(l => (IList<XYZ>)l.ToList()).ToList();
    }

    public enum TessellatedShapeBuilderTarget { AnyGeometry, Solid, Mesh }
    public enum TessellatedShapeBuilderFallback { Mesh, Abort, Salvage }
    public enum TessellatedShapeBuilderOutcome { Nothing, Mesh, SolidOrSheet }

    public class TessellatedShapeBuilderResult
    {
        private readonly List<GeometryObject> _objects;
        internal TessellatedShapeBuilderResult(List<GeometryObject> objects, TessellatedShapeBuilderOutcome outcome)
        {
            _objects = objects;
            Outcome = outcome;
        }

        public TessellatedShapeBuilderOutcome Outcome { get; }
        public bool AreObjectsAvailable => _objects.Count > 0;
        public IList<GeometryObject> GetGeometricalObjects() => _objects.ToList();
    }

    /// <summary>
    /// Builds geometry from sets of planar faces: a set opened as solid becomes a solid when its faces close it
    /// (every edge shared by two faces), else it falls back to a mesh of the faces' triangles.
    /// </summary>
    public class TessellatedShapeBuilder
    {
        private readonly List<Tuple<bool, List<TessellatedFace>>> _sets = new List<Tuple<bool, List<TessellatedFace>>>();
        private List<TessellatedFace> _open;
        private bool _openIsSolid;
        private TessellatedShapeBuilderResult _result;

        public TessellatedShapeBuilderTarget Target { get; set; } = TessellatedShapeBuilderTarget.AnyGeometry;
        public TessellatedShapeBuilderFallback Fallback { get; set; } = TessellatedShapeBuilderFallback.Mesh;
        public ElementId GraphicsStyleId { get; set; } = ElementId.InvalidElementId;
        public bool IsFaceSetOpen => _open != null;

        public void OpenConnectedFaceSet(bool isSolid)
        {
            if (_open != null)
                throw new Exceptions.InvalidOperationException("A face set is already open.");
            _open = new List<TessellatedFace>();
            _openIsSolid = isSolid;
        }

        public void AddFace(TessellatedFace face)
        {
            if (_open == null)
                throw new Exceptions.InvalidOperationException("No face set is open.");
            _open.Add(face ?? throw new ArgumentNullException(nameof(face)));
        }

        public void CloseConnectedFaceSet()
        {
            if (_open == null)
                throw new Exceptions.InvalidOperationException("No face set is open.");
            _sets.Add(Tuple.Create(_openIsSolid, _open));
            _open = null;
        }

        public void Build()
        {
            if (_open != null)
                throw new Exceptions.InvalidOperationException("A face set is still open.");
            var objects = new List<GeometryObject>();
            bool anyMesh = false;
            foreach (var set in _sets)
            {
                var faces = new List<PlanarFace>();
                foreach (var face in set.Item2)
                {
                    try
                    {
                        faces.Add(new PlanarFace(face.Loops, face.MaterialId));
                    }
                    catch (ArgumentException)
                    {
                        // A degenerate face (no area) is dropped, as the host drops it.
                    }
                }
                if (faces.Count == 0)
                    continue;
                // A set opened as not solid, or one that does not close, never becomes a sheet
                // here; it goes to mesh triangles. Revit can build an open sheet from such a set
                // when the target allows.
                if (set.Item1 && Target != TessellatedShapeBuilderTarget.Mesh && IsClosed(faces))
                {
                    objects.Add(new Solid(faces) { GraphicsStyleId = GraphicsStyleId });
                    continue;
                }
                // Only Abort is checked, so Salvage acts the same as Mesh here. In Revit, Salvage
                // keeps whatever valid solid or sheet parts it can build.
                if (Target == TessellatedShapeBuilderTarget.Solid && Fallback == TessellatedShapeBuilderFallback.Abort)
                    throw new Exceptions.InvalidOperationException("The faces do not close a solid.");
                anyMesh = true;
                foreach (var face in faces)
                    objects.Add(face.Triangulate());
            }
            _result = new TessellatedShapeBuilderResult(objects,
                objects.Count == 0 ? TessellatedShapeBuilderOutcome.Nothing : anyMesh ? TessellatedShapeBuilderOutcome.Mesh : TessellatedShapeBuilderOutcome.SolidOrSheet);
        }

        private static bool IsClosed(List<PlanarFace> faces)
        {
            var edges = new Dictionary<string, int>();
            string Key(XYZ p) => $"{Math.Round(p.X, 6)},{Math.Round(p.Y, 6)},{Math.Round(p.Z, 6)}";
            foreach (var face in faces)
                foreach (var loop in face.Loops)
                    for (int i = 0; i < loop.Count; i++)
                    {
                        string a = Key(loop[i]), b = Key(loop[(i + 1) % loop.Count]);
                        string key = string.CompareOrdinal(a, b) < 0 ? a + "|" + b : b + "|" + a;
                        edges[key] = edges.TryGetValue(key, out var n) ? n + 1 : 1;
                    }
            return edges.Values.All(n => n == 2);
        }

        public TessellatedShapeBuilderResult GetBuildResult() =>
            _result ?? throw new Exceptions.InvalidOperationException("Build has not been called.");

        public void Clear()
        {
            _sets.Clear();
            _open = null;
            _result = null;
        }
    }
}
