/*
 * Holds a vertex list and a face list in which each face is a count followed by that many vertex
 * indices; the given lists are stored as passed.
 */
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.EntityGraphics;

public sealed class Mesh : IMesh
{
    public Mesh(IReadOnlyList<Point3d> verticies, IReadOnlyList<int> faces)
    {
        Guard.ThrowIf.Argument.IsNull(verticies);
        Guard.ThrowIf.Argument.IsNull(faces);
        
        Verticies = verticies;
        Faces = faces;
    }
    
    public IReadOnlyList<Point3d> Verticies { get; }
    
    public IReadOnlyList<int> Faces { get; }
}
