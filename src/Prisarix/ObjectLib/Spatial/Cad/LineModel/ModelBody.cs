using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.ViewParts;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.Spatial.Cad.LineModel;

/// <summary>The drawing of a body: its view parts and the pieces cut out of it.</summary>
internal sealed record ModelBody(
    ImmutableArray<IViewPart> Parts,
    ImmutableArray<ModelPiece> Pieces)
{
    /// <summary>The body with no parts.</summary>
    public static ModelBody Empty { get; } = new ModelBody(
        ImmutableArray<IViewPart>.Empty,
        ImmutableArray<ModelPiece>.Empty);
}

/// <summary>Builds the drawing of a body: each piece of a graphic body is cut out of it
/// as its own part, together with the piece it was made of and its centre.</summary>
/// <remarks>
/// The entities left after the pieces are cut make one more part, so each entity is
/// drawn once.
/// </remarks>
internal sealed class ModelBodyParts : IPlaceBodyVisitor<ModelBody>
{
    private readonly PlanBodyParts _sheet=new(0.0);

    public ModelBody Box(BoxBody body)
    {
        Guard.ThrowIf.Argument.IsNull(body);

        return new ModelBody(_sheet.Box(body),ImmutableArray<ModelPiece>.Empty);
    }

    public ModelBody Graphic(GraphicBody body)
    {
        Guard.ThrowIf.Argument.IsNull(body);

        var pieces=body.Pieces;

        // A body with no pieces is drawn whole by the sheet parts.
        if(pieces.IsEmpty)
            return new ModelBody(
                _sheet.Graphic(body),
                ImmutableArray<ModelPiece>.Empty);

        var entities=body.Graphic.Entities;
        var shift=PlanBodyParts.ShiftOf(body);
        // The indices of all entities used by any piece, so the rest can be told apart from them.
        var inPieces=pieces.SelectMany(piece => piece.Entities).ToHashSet();

        // Everything no piece uses goes into one part, so every entity is drawn exactly once.
        var rest=Part(
            Enumerable.Range(0,entities.Count).Where(index => !inPieces.Contains(index))
                .Select(index => entities[index]),shift);

        return new ModelBody(
            ImmutableArray.Create(rest),
            pieces.Select(piece => PieceOf(piece,entities,shift)).ToImmutableArray());
    }

    public ModelBody Room(RoomBody body)
    {
        Guard.ThrowIf.Argument.IsNull(body);

        return new ModelBody(_sheet.Room(body),ImmutableArray<ModelPiece>.Empty);
    }

    private static ModelPiece PieceOf(
        BodyPiece piece,IReadOnlyList<IShellEntity> entities,Point3d shift)
    {
        // Each entity box is added in turn, so the box spans all entities of the piece.
        var box=new BoundBox3d();

        foreach(var index in piece.Entities)
            box.AddBoundBox(entities[index].BoundBox);

        // The centre of the piece's box, in the model's coordinates.
        var at=new Point3d(
            (box.Min.X+box.Max.X)/2.0+shift.X,
            (box.Min.Y+box.Max.Y)/2.0+shift.Y,
            (box.Min.Z+box.Max.Z)/2.0+shift.Z);

        var parts=ImmutableArray.Create(
            Part(piece.Entities.Select(index => entities[index]),
                 new Point3d(shift.X-at.X,shift.Y-at.Y,shift.Z-at.Z)));

        return new ModelPiece(piece,at,parts);
    }

    private static IViewPart Part(IEnumerable<IShellEntity> entities,Point3d shift)
        => new GraphicsViewPart(true,0.0,0.0,0.0)
        {
            Center=Point3d.Zero,
            GraphicsEntities=entities.Select(
                entity => entity.TransformBy(shift,Point3d.AxeX,Point3d.AxeY,Point3d.AxeZ)).ToList()
        };
}
