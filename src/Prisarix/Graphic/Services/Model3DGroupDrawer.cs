/*
 * Accumulates shell entities and turns them into a Model3DGroup with one GeometryModel3D per
 * distinct entity color. Append triangulates an entity's faces, converts its vertices, gives every
 * triangle its own three positions, and adds the result to the MeshBuilder kept for that color.
 * Build then makes one model per builder, with the same diffuse brush on front and back faces.
 * Builders persist across calls, so a second Build includes everything appended so far.
 */
using Guard;
using JetBrains.Annotations;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Prisarix.Graphic.Services
{
  /// <summary>
  /// Рисовальщик 3д моделей
  /// </summary>
  /// <remarks>
  ///   <para> Супер класс для сервисов {see cref="IModel3DGroupFactory"/> </para>
  ///   <para> Поскольку данный вункционал <b>НЕ</b> является ОБЯЗАТЕЛЬНЫМ для сервисов {see cref="IModel3DGroupFactory"/>,
  ///          был выделен в отдельный класс. </para>
  /// </remarks>
  [UsedImplicitly]
  [Component(Singletone = false)]
  public sealed class Model3DGroupDrawer : IModel3DGroupDrawer
  {
    [NotNull]
    private readonly IMeshGeometry3DService _meshGeometry3DService;

    /// <summary>
    /// There is one builder per color, so all entities that share an EntityColor end up in a single
    /// merged mesh and a single model.
    /// </summary>
    [NotNull]
    private readonly Dictionary<EntityColor, MeshBuilder> _builders = new();

    /// <summary>
    /// Конструктор
    /// </summary>
    public Model3DGroupDrawer([NotNull] IMeshGeometry3DService meshGeometry3DService)
    {
      ThrowIf.Argument.IsNull(meshGeometry3DService);

      _meshGeometry3DService = meshGeometry3DService;
    }

    /// <inheritdoc cref="IModel3DGroupDrawer.Append"/>
    public void Append(IShellEntity shellEntity)
    {
      ThrowIf.Argument.IsNull(shellEntity);

      var indexArray = _meshGeometry3DService.CreateIndices(shellEntity.Mesh.Faces);
      var positions  = ToPoint3D(shellEntity.Mesh.Verticies);
      // Unsharing is required because MeshBuilder ignores the index values and generates the
      // sequence 0..n-1 itself.
      var mesh       = UnshareVertices(indexArray, positions);

      var color      = shellEntity.Color;

      // The first entity of a color creates that color's builder, and later entities append to it.
      if (!_builders.ContainsKey(color))
      {
        var builder = new MeshBuilder();
        _builders.Add(color, builder);
      }
      _builders[color].Append(mesh.Positions, mesh.TriangleIndices);
    }

    /// <inheritdoc cref="IModel3DGroupDrawer.Build"/>
    public Model3DGroup Build()
    {
      var group = new Model3DGroup();

      foreach (var pair in _builders)
      {
        var material = new DiffuseMaterial(GetBrush(pair.Key));
        var mesh     = pair.Value.ToMesh();
        // Setting BackMaterial as well makes the faces visible from both sides, whatever their
        // triangle winding.
        var model = new GeometryModel3D
        {
          Geometry     = mesh,
          Material     = material,
          BackMaterial = material,
        };
        group.Children.Add(model);
      }
      return group;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static Point3D[] ToPoint3D([NotNull] IReadOnlyList<Point3d>   verticies)
    {
      var len = verticies.Count;
      var res = new Point3D[len];

      for (var i = 0; i < len; i++)
      {
        var p = verticies[i];
        res[i] = new Point3D(p.X, p.Y, p.Z);
      }

      return res;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static Mesh UnshareVertices([NotNull] IReadOnlyList<int>     triangleIndices, 
                                        [NotNull] IReadOnlyList<Point3D> positions)
    {
      // Both arrays get one slot per index, so a vertex reused by several triangles is copied for
      // each of them. Example: indices [0,1,2, 2,1,3] over four positions produce positions
      // p0,p1,p2,p2,p1,p3 with indices 0..5. The index count must be a multiple of three.
      var mesh = new Mesh
      (
        triangleIndices: new int[triangleIndices.Count],
        positions:       new Point3D[triangleIndices.Count]
      );

      for (var i = 0; i < triangleIndices.Count; i += 3)
      {
        mesh.TriangleIndices[i]   = i;
        mesh.TriangleIndices[i+1] = i+1;
        mesh.TriangleIndices[i+2] = i+2;

        mesh.Positions[i]         = positions[triangleIndices[i]];
        mesh.Positions[i+1]       = positions[triangleIndices[i+1]];
        mesh.Positions[i+2]       = positions[triangleIndices[i+2]];
      }
      return mesh;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static Brush GetBrush(EntityColor color)
    {
      ThrowIf.Argument.IsNull(color);

      // Colors set by layer are drawn in light gray. Other colors keep their alpha and RGB
      // channels.
      if (color.IsByLayer)
      {
        return Brushes.LightGray;
      }

      var c = color.Color;
      return new SolidColorBrush(System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B));
    }
  }
}
