/*
 * Holds an immutable mesh with a color and a bounding box that the constructor computes once from
 * the vertices. Each transform builds a new vertex array, reuses the same face list and color, and
 * returns a new entity. The box is therefore recomputed and the original entity is left unchanged.
 */
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.EntityGraphics;

public sealed class ShellEntity : IShellEntity
{
    public ShellEntity(IMesh mesh, EntityColor entityColor)
    {
        Guard.ThrowIf.Argument.IsNull(mesh);
        Guard.ThrowIf.Argument.IsNull(entityColor);

        Mesh = mesh;
        Color = entityColor;
        // Mesh must be assigned before this call, because CalcBoundBox reads its vertices.
        BoundBox = CalcBoundBox();
    }

    public IMesh Mesh { get; }
    public EntityColor Color { get; }
    public BoundBox3d BoundBox { get; }

    public IShellEntity Scale(double scale)
    {
        var verticesCount = Mesh.Verticies.Count;
        var vertices = new Point3d[verticesCount];

        for (var i = 0; i < verticesCount; i++)
        {
            var point3d = Mesh.Verticies[i];
            vertices[i] = new Point3d(point3d.GetScaled(scale));
        }

        // The face list is shared with the source entity rather than copied.
        return new ShellEntity(new Mesh(vertices, Mesh.Faces), Color);
    }

    public IShellEntity Rotate(Point3d axis, double angle)
    {
        var verticesCount = Mesh.Verticies.Count;
        var vertices = new Point3d[verticesCount];

        for (var i = 0; i < verticesCount; i++)
        {
            var point3d = Mesh.Verticies[i];
            vertices[i] = new Point3d(point3d.GetRotated(axis, angle));
        }

        return new ShellEntity(new Mesh(vertices, Mesh.Faces), Color);
    }

    public IShellEntity Move(Point3d axis, double shift)
    {
        var verticesCount = Mesh.Verticies.Count;
        var vertices = new Point3d[verticesCount];
        // The axis is normalized so that shift is a distance: an axis of (0,0,2) with a shift of 5
        // moves every vertex 5 along z.
        var vectorNormalized = axis.Normalize();

        for (var i = 0; i < verticesCount; i++)
        {
            var point3d = Mesh.Verticies[i];
            double newX = point3d.X + vectorNormalized.X * shift;
            double newY = point3d.Y + vectorNormalized.Y * shift;
            double newZ = point3d.Z + vectorNormalized.Z * shift;
            vertices[i] = new Point3d(newX, newY, newZ);
        }

        return new ShellEntity(new Mesh(vertices, Mesh.Faces), Color);
    }

    public IShellEntity TransformBy(Point3d position, Point3d transformationAxeX, Point3d transformationAxeY, Point3d transformationAxeZ)
    {
        // The origin is zero, so the matrix carries only the three axes; the translation is added
        // separately from position.
        var matrix = new Matrix3d(new Point3d(0.0, 0.0, 0.0), transformationAxeX, transformationAxeY, transformationAxeZ);
        return TransformBy(position, matrix);
    }

    private IShellEntity TransformBy(Point3d position, Matrix3d basis)
    {
        var verticesCount = this.Mesh.Verticies.Count;
        var vertices = new Point3d[verticesCount];

        for (var i = 0; i < verticesCount; i++)
        {
            var point = this.Mesh.Verticies[i];
            // Multiplying before adding position makes the axes act about the origin, and only
            // then is the result placed at position.
            point *= basis;
            point += position;
            vertices[i] = point;
        }

        return new ShellEntity(new Mesh(vertices, Mesh.Faces), Color);
    }

    public IShellEntity Scale(double xScale, double yScale, double zScale)
    {
        var verticesCount = Mesh.Verticies.Count;
        var vertices = new Point3d[verticesCount];

        for (var i = 0; i < verticesCount; i++)
        {
            var point3d = Mesh.Verticies[i];
            vertices[i] = new Point3d(point3d.GetScaled(xScale, yScale, zScale));
        }

        return new ShellEntity(new Mesh(vertices, Mesh.Faces), Color);
    }

    /// <summary>
    /// Shares the same mesh and color objects; only the box is computed again.
    /// </summary>
    public IShellEntity GetCopy()
    {
        return new ShellEntity(Mesh, Color);
    }

    private BoundBox3d CalcBoundBox()
    {
        // A mesh with no vertices gives a box to which no points are added.
        var box = new BoundBox3d();
        var vertexList = Mesh.Verticies;
        for (var i = 0; i < vertexList.Count; i++)
        {
            box.AddPoint(vertexList[i]);
        }

        return box;
    }
}
