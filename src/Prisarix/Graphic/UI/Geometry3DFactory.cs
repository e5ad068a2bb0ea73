/*
 * Prepares HelixToolkit SharpDX scene data from a graphic view. GetGroupModel3D makes one
 * MeshGeometryModel3D per entity, with a Phong material in the entity's color.
 * Create(IGraphicView) instead merges all entities into one geometry. Both paths go through
 * Append, which triangulates faces via the mesh service and adds each triangle to a MeshBuilder.
 * That MeshBuilder is HelixToolkit's builder, not the internal one in Prisarix.Graphic.Services,
 * because that namespace is not imported here.
 */
using System.Collections.Generic;
using System.Linq;
using Guard;
using HelixToolkit.SharpDX.Core;
using HelixToolkit.Wpf.SharpDX;
using JetBrains.Annotations;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Colors = System.Windows.Media.Colors;
using SharpDX;
using SharpDX.Direct3D11;
using Visibility = System.Windows.Visibility;

namespace Prisarix.Graphic.UI
{
  /// <summary>
  /// Компонент для подготовки данных для WPF Windows сцен
  /// </summary>
  [Component]
  public class Geometry3DFactory : IGeometry3DFactory
  {
    [NotNull]
    private readonly IMeshGeometry3DService _meshGeometry3DService;

    /// <summary>
    /// Конструктор
    /// </summary>
    public Geometry3DFactory([NotNull] IMeshGeometry3DService meshGeometry3DService)
    {
      ThrowIf.Argument.IsNull(meshGeometry3DService);

      _meshGeometry3DService = meshGeometry3DService;
    }

    public GroupModel3D GetGroupModel3D(IGraphicView graphicView)
    {
      var groupModelWfp3D = new GroupModel3D();

      // A null view, a null entity list or an empty list yields an empty group rather than an
      // exception. Null entities are skipped.
      if (graphicView?.Entities != null && graphicView.Entities.Count > 0)
      {
        foreach (var entity in graphicView.Entities)
        {
          if (entity != null)
          {
            var geometry3D      = Create(entity);
            var materialColor   = GetMaterialColor(entity);
            // Back-face culling is on, so the mesh stays visible from both sides only because
            // Append adds each triangle in both windings.
            var meshModel3dWpfF = new MeshGeometryModel3D
            {
              Geometry       = geometry3D,
              Material       = new PhongMaterial
              {
                AmbientColor = materialColor,
                DiffuseColor = materialColor
              },
              // Кол, направление на треугольники влияет - лица в другую сторону
              CullMode       = CullMode.Back,
              Visibility     = Visibility.Visible,
              IsTransparent  = false
            };
            groupModelWfp3D.Children?.Add(meshModel3dWpfF);
          }
        }
      }

      return groupModelWfp3D;
    }

    private HelixToolkit.SharpDX.Core.Geometry3D Create
    (
      IShellEntity entity
    )
    {
      var meshBuilder = new MeshBuilder();

      ThrowIf.Argument.IsNull(entity);

      this.Append(meshBuilder, entity);

      return meshBuilder.ToMesh();
    }
    
    private Color4 GetMaterialColor
    (
      IShellEntity entity
    )
    {
      return GetBrush(entity.Color);
    }
    
    public Color4 GetMaterialColor(IGraphicView graphicView)
    {
      // Only the first entity decides the color. A null view or a view with no entities falls back
      // to light gray.
      var entity = graphicView?.Entities.FirstOrDefault();
      if (entity != null)
      {
        return GetBrush(entity.Color);
      }
      return LightGray();
    }
    
    private static Color4 GetBrush(EntityColor color)
    {
      ThrowIf.Argument.IsNull(color);

      if (color.IsByLayer)
      {
        return LightGray();
      }

      var c = color.Color;
      // Each channel is scaled by dividing by 256, so a channel value of 128 becomes 0.5.
      float r = c.R / 256f, g = c.G / 256f, b = c.B / 256f, a = c.A / 256f;
      return new Color4(r, g, b, a);
    }

    // ReSharper disable once InconsistentNaming
    private static SharpDX.Color4 LightGray()
    {
      var c = Colors.LightGray;
      return new SharpDX.Color4(c.R / 256f, c.R / 256f, c.B / 256f, 1f);
    }

    public HelixToolkit.SharpDX.Core.Geometry3D Create
    (
      IGraphicView graphicView
    )
    {
      ThrowIf.Argument.IsNull(graphicView);

      // Unlike GetGroupModel3D, this path throws on a null entity instead of skipping it, and it
      // merges all entities into a single geometry.
      var     meshBuilder  = new MeshBuilder();

      foreach (var entity in graphicView.Entities)
      {
        ThrowIf.Argument.IsNull(entity);

        Append(meshBuilder, entity);
      }

      return meshBuilder.ToMesh();
    }

    private void Append
    (
      MeshBuilder    builder,
      IShellEntity   shellEntity
    )
    {
      ThrowIf.Argument.IsNull(shellEntity);

      var indexArray  = _meshGeometry3DService.CreateIndices(shellEntity.Mesh.Faces);
      var vectors     = ToVector3D(shellEntity.Mesh.Verticies);

      // Each triple from CreateIndices is one triangle. Adding it again with v1 and v2 swapped
      // gives a copy facing the other way, so the surface survives back-face culling from either
      // side.
      for(int i=0; i<indexArray.Count; i+=3)
      {
        var v0 = vectors[indexArray[i+0]];
        var v1 = vectors[indexArray[i+1]];
        var v2 = vectors[indexArray[i+2]];

        builder.AddTriangle(v0, v1, v2);
        builder.AddTriangle(v0, v2, v1);
      }
    }

    private static Vector3[] ToVector3D([NotNull] IReadOnlyList<Point3d> verticies)
    {
      ThrowIf.Argument.IsNull(verticies);

      var len = verticies.Count;
      var res = new Vector3[len];

      for (int i = 0; i < len; i++)
      {
        var p = verticies[i];
        // Coordinates are narrowed from double to float, because SharpDX vectors hold
        // single-precision components.
        res[i] = new Vector3((float)p.X, (float)p.Y, (float)p.Z);
      }

      return res;
    }
  }
}
