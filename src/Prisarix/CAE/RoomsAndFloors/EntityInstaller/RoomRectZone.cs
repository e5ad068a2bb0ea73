/*
 * Wraps a named rectangle of a room contour and maps entity positions from the rectangle's own
 * plane into drawing coordinates. The rectangle is rotated so that its side from vertex 1 to
 * vertex 2 gives the direction of the local X axis, and it is anchored at vertex 1 or 0 depending
 * on winding. Each entity also gets an angle folded from that rotation. ToUpLeft builds a copy
 * whose vertex list is rotated so that a chosen corner sits at a fixed index.
 */
using static Prisarix.Acad.AcadContour;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller;

public sealed class RoomRectZone
{
    public RoomRectZone(string rectName, AcadCountourRect rect)
    {
        Guard.ThrowIf.Argument.IsNull(rect);
        Guard.ThrowIf.Argument.IsNull(rectName);
        RectName = rectName;
        Rect = rect;
    }

    public string RectName { get; }
    public AcadCountourRect Rect { get; }

    /// <summary>
    /// Конвертирует точки базовой плоскости комнаты в систему координат АКД
    /// </summary>
    /// <param name="positions">Точки базовой плоскости комнаты</param>
    public void ConvertPointsToRoomCoords(IReadOnlyCollection<EntityInstData> positions)
    {
        var roomSide = SideVector();
        var rotAngle = MathUtils.AngleBetweenVectors(Point3d.AxeX, roomSide);
        // The sign comes from the side's Y component, so a side pointing below the X axis rotates
        // clockwise. A Y value that rounds to zero also takes this branch.
        if (roomSide.Y <= 0)
        {
            rotAngle *= -1.0;
        }
        var entityAngle = GetEntityAngleRot(rotAngle, roomSide.Y);
        // The origin corner depends on winding, so local (0, 0) lands on a fixed corner of the
        // rectangle. The positions are changed in place on the objects passed in.
        var vertex = Rect.IsNotClockwise ? Rect.Vertecies[1] : Rect.Vertecies[0];
        foreach (var position in positions)
        {
            position.Position = position.Position.GetRotated(Point3d.AxeZ, rotAngle);
            position.Position = vertex + position.Position;
            position.EntityAngle = entityAngle;
        }         
    }

    private Point3d SideVector()
    {
        var vec = Rect.Vertecies[2] - Rect.Vertecies[1];
        // Y is rounded to 3 places so that a nearly horizontal side counts as exactly horizontal.
        // GetEntityAngleRot then returns 0 for it.
        return new Point3d(vec.X, Math.Round(vec.Y, 3), vec.Z);
    }

    private double GetEntityAngleRot(double roomRotation, double y)
    {
        if (y.EqualsWithEpsilon(0))
        {
            return 0;
        }
        // The angle is first folded by π, then moved by π/2 when it lies near 0 or near π, and
        // finally reduced by π/2. For example, π/6 gives π/6, π/3 gives −π/6, and −π/2 gives 0.
        var res = roomRotation;
        if (res < 0 && res >= -Math.PI)
        {
            res += Math.PI;
        }
        else if (res > Math.PI && res <= 2 * Math.PI)
        {
            res -= Math.PI;
        }
        if (res > 0 && res < Math.PI / 4)
        {
            res += Math.PI / 2;
        }
        else if (res > (Math.PI - Math.PI / 4) && res < Math.PI)
        {
            res -= Math.PI / 2;
        }
        return res - (Math.PI / 2);
    }

    public RoomRectZone ToUpLeft()
    {
        var result = new RoomRectZone(RectName, new AcadCountourRect
        {
            Index = Rect.Index,
            Wsize = Rect.Wsize,
            Hsize = Rect.Hsize,
        });
        var index = GetUpLeftVertexIndex();
        result.Rect.Vertecies.AddRange(Rect.Vertecies);
        var allVertices = result.Rect.Vertecies;
        // The target index is 0 for clockwise rectangles and 1 otherwise, taken from the source
        // rectangle's winding.
        var magicConstant = Rect.IsNotClockwise == false ? 0 : 1;
        // Each step moves the last vertex to the front, which shifts every vertex one index up, so
        // index follows where the chosen corner now sits. Width and height swap at each step. For
        // a clockwise rectangle with index 2, two steps bring it to 4 % 4 = 0, and the sizes end
        // up unswapped.
        while ((index % 4) != magicConstant)
        {
            var lastVertex = allVertices[allVertices.Count - 1];
            allVertices.RemoveAt(allVertices.Count - 1);
            allVertices.Insert(0, lastVertex);
            index += 1;
            (result.Rect.Wsize, result.Rect.Hsize) = (result.Rect.Hsize, result.Rect.Wsize);
        }
        return result;
    }
        
    private int GetUpLeftVertexIndex()
    {
        const double angle90 = Math.PI / 2;
        var minAngle = Math.PI;
        var index = -1;
        var isClockwise = !Rect.IsNotClockwise;
        var baseVector = isClockwise ? Point3d.AxeX : -Point3d.AxeX;
        // This finds the edge whose direction is closest to +X (clockwise) or −X (otherwise). Ties
        // keep the first such edge. The result stays −1 when no edge gives an angle below π, for
        // example when the vertex list is empty.
        for (var i = 0; i < Rect.Vertecies.Count; i++)
        {
            var next = (i + 1) % Rect.Vertecies.Count;
            var angle = MathUtils.AngleBetweenVectors(Rect.Vertecies[next] - Rect.Vertecies[i], baseVector);
            if (angle < minAngle)
            {
                minAngle = angle;
                if (isClockwise)
                {
                    // For clockwise winding, the edge's start vertex is taken unless the angle
                    // exceeds 90°. The non-clockwise branch picks the opposite vertex.
                    index = angle > angle90 ? next : i;
                }
                else
                {
                    index = angle > angle90 ? i : next;
                }
            }
        }

        return index;
    }
}
