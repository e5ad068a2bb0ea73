// Stand-in for Xbim, written from the callers: reads a stored triangulation.
using System.Collections.Generic;
using System.IO;
using Xbim.Common.Geometry;

namespace Xbim.Common.XbimExtensions
{
    public static class BinaryReaderExtensions
    {
        /// <summary>
        /// Reads the stand-in's layout of a triangulation: the vertex count and three doubles per
        /// vertex, then the face count and, per face, its index count and the indices.
        /// </summary>
        public static XbimShapeTriangulation ReadShapeTriangulation(this BinaryReader reader)
        {
            var vertexCount = reader.ReadInt32();
            var vertices = new List<XbimPoint3D>(vertexCount);
            for (var i = 0; i < vertexCount; i++)
                vertices.Add(new XbimPoint3D(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble()));
            var faceCount = reader.ReadInt32();
            var faces = new List<XbimFaceTriangulation>(faceCount);
            for (var i = 0; i < faceCount; i++)
            {
                var indexCount = reader.ReadInt32();
                var indices = new List<int>(indexCount);
                for (var j = 0; j < indexCount; j++)
                    indices.Add(reader.ReadInt32());
                faces.Add(new XbimFaceTriangulation(indices));
            }
            return new XbimShapeTriangulation(vertices, faces);
        }
    }
}
