/*
 * Turns a vertex list and face index data into a WPF MeshGeometry3D. CreatePositions shifts every
 * vertex by basePoint and converts it to Point3D. CreateIndices delegates the index array to
 * ShellEntityFacesToTriangulatedFaces. Both helpers are public, so other components use them on
 * their own.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using JetBrains.Annotations;
using Guard;

namespace Prisarix.Graphic.Services
{
  /// <summary>
  /// Сервис для создания треугольной сетки w3d для заданного объекта
  /// </summary>
  [UsedImplicitly]
  [Component]
  public sealed class MeshGeometry3DService : IMeshGeometry3DService
  {
    /// <inheritdoc/>
    [NotNull]
    public MeshGeometry3D CreateMeshGeometry3D([NotNull] Point3d                basePoint, 
                                               [NotNull] IEnumerable<Point3d>   vertices, 
                                               [NotNull] IReadOnlyList<int>     indexArray)
    {
      // vertices is materialized with ToList because CreatePositions needs a count and indexed
      // access.
      return new MeshGeometry3D
      {
        Positions       = new Point3DCollection(collection:CreatePositions(basePoint, vertices.ToList())), 
        TriangleIndices = new Int32Collection(collection:CreateIndices(indexArray)),
      };
    }

    /// <inheritdoc/>
    public Point3D[] CreatePositions([NotNull] Point3d                basePoint, 
                                     [NotNull] IReadOnlyList<Point3d> vertices)
    {
      var len = vertices.Count;
      var res = new Point3D[len];

      for (var i = 0; i < len; i++)
      {
        var p = vertices[i];

        // Subtracting basePoint makes every position relative to it, so basePoint maps to the
        // origin of the mesh.
        p -= basePoint;

        res[i] = new Point3D(p.X, p.Y, p.Z);
      }

      return res;
    }

    /// <summary>
    /// Реализация грани на основе массива индексов
    /// </summary>
    /// <param name="indexArray">Массив индексов</param>
    public IReadOnlyList<int> CreateIndices
    (
      [NotNull] IReadOnlyList<int> indexArray
    )
    {
      // Model3DGroupDrawer and Geometry3DFactory read this result three entries at a time, one
      // triangle per triple of vertex indices.
      return ShellEntityFacesToTriangulatedFaces.CreateIndices(indexArray);
    }
  }
}
