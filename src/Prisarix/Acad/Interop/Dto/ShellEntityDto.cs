/*
 * Carries a shell mesh across the native boundary as flat vertex and face arrays plus a color held
 * as an RGBA int and a by-layer flag. The two constructors flatten an IShellEntity, one of them
 * scaling the vertices. ToShellEntity rebuilds a ShellEntity from the arrays.
 */
using System.Linq;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Extensions;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Dto;

[NativeAPI]
public struct ShellEntityDto
{
    [MarshalAsPrisarixArray(NativeArrayType.ARRAY2_STRUCT, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")]
    public Point3d[] Vertices;

    [MarshalAsPrisarixArray(NativeArrayType.ARRAY2_STRUCT, "CwCenterCore.dll", "CreateIntArray", "DeleteIntArray")]
    public int[] Faces;

    public bool ByLayer;
    public int Rgba;

    /// <summary>
    /// Each vertex is multiplied by scale. Faces and color are copied unchanged, since scaling
    /// moves only positions.
    /// </summary>
    public ShellEntityDto(IShellEntity entity, double scale)
    {
        Vertices = entity.Mesh.Verticies.Select(v => v * scale).ToArray();
        Faces = entity.Mesh.Faces.ToArray();
        ByLayer = entity.Color.IsByLayer;
        Rgba = entity.Color.Rgba;
    }

    /// <summary>
    /// Copies the vertices as they are, with no scaling.
    /// </summary>
    public ShellEntityDto(IShellEntity entity)
    {
        Vertices = entity.Mesh.Verticies.ToArray();
        Faces = entity.Mesh.Faces.ToArray();
        ByLayer = entity.Color.IsByLayer;
        Rgba = entity.Color.Rgba;
    }

    public ShellEntity ToShellEntity()
    {
        // With non-empty Faces the mesh uses them as given. With none, the vertices alone are
        // passed to MeshFactory.CreateFrom4PointsFaces, so a DTO without faces still yields a
        // mesh.
        IMesh mesh = !Faces.IsEmpty() ? new Mesh(Vertices, Faces) : MeshFactory.CreateFrom4PointsFaces(Vertices);
        // Rebuilds the color from the same Rgba and ByLayer pair the constructors stored.
        EntityColor entityColor = new(Rgba, ByLayer);
        return new ShellEntity(mesh, entityColor);
    }
}
