// Stand-in for Xbim, written from the callers: shape instances and triangulations as a tessellator would store them.
using System.Collections.Generic;
using System.Linq;

namespace Xbim.Common.Geometry
{
    public enum XbimGeometryRepresentationType
    {
        OpeningsAndAdditionsIncluded,
        OpeningsAndAdditionsExcluded,
        OpeningsAndAdditionsOnly
    }

    /// <summary>
    /// One placed use of a stored shape by a product, with the style it is drawn in.
    /// </summary>
    public sealed class XbimShapeInstance
    {
        public int IfcProductLabel { get; set; }

        public int StyleLabel { get; set; }

        public int ShapeGeometryLabel { get; set; }

        public XbimGeometryRepresentationType RepresentationType { get; set; }

        public XbimMatrix3D Transformation { get; set; } = XbimMatrix3D.Identity;
    }

    /// <summary>
    /// A stored shape: its triangulation in the binary layout that ReadShapeTriangulation reads.
    /// </summary>
    public sealed class XbimShapeGeometry
    {
        public int ShapeLabel { get; set; }

        public byte[] ShapeData { get; set; } = new byte[0];
    }

    public sealed class XbimFaceTriangulation
    {
        public XbimFaceTriangulation(IList<int> indices)
        {
            Indices = indices;
        }

        /// <summary>
        /// Three vertex indices per triangle.
        /// </summary>
        public IList<int> Indices { get; }
    }

    public sealed class XbimShapeTriangulation
    {
        public XbimShapeTriangulation(List<XbimPoint3D> vertices, List<XbimFaceTriangulation> faces)
        {
            Vertices = vertices;
            Faces = faces;
        }

        public List<XbimPoint3D> Vertices { get; }

        public List<XbimFaceTriangulation> Faces { get; }

        /// <summary>
        /// The same faces with every vertex moved by the matrix.
        /// </summary>
        public XbimShapeTriangulation Transform(XbimMatrix3D matrix)
            => new XbimShapeTriangulation(Vertices.Select(matrix.Transform).ToList(), Faces);
    }

    /// <summary>
    /// Geometry a tessellator stored for a model. Disposing a store handed out by the model leaves it
    /// usable.
    /// </summary>
    public interface IGeometryStore : System.IDisposable
    {
        IGeometryStoreReader BeginRead();
    }

    public interface IGeometryStoreReader : System.IDisposable
    {
        IEnumerable<XbimShapeInstance> ShapeInstances { get; }

        IEnumerable<XbimShapeInstance> ShapeInstancesOfEntity(IPersistEntity entity);

        XbimShapeGeometry ShapeGeometry(int shapeGeometryLabel);
    }

    /// <summary>
    /// Shape instances and geometries kept in lists; nothing in this stand-in tessellates, so a
    /// model's store stays empty unless something adds to it.
    /// </summary>
    internal sealed class InMemoryGeometryStore : IGeometryStore, IGeometryStoreReader
    {
        internal List<XbimShapeInstance> Instances { get; } = new List<XbimShapeInstance>();

        internal Dictionary<int, XbimShapeGeometry> Geometries { get; } = new Dictionary<int, XbimShapeGeometry>();

        public IGeometryStoreReader BeginRead() => this;

        public IEnumerable<XbimShapeInstance> ShapeInstances => Instances;

        public IEnumerable<XbimShapeInstance> ShapeInstancesOfEntity(IPersistEntity entity)
            => Instances.Where(i => i.IfcProductLabel == entity.EntityLabel);

        public XbimShapeGeometry ShapeGeometry(int shapeGeometryLabel)
            => Geometries.TryGetValue(shapeGeometryLabel, out var geometry) ? geometry : null;

        public void Dispose()
        {
        }
    }
}
