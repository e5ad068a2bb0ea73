/*
 * Holds one sheet's content picture, its optional frame and its extra parts, and merges them on
 * demand. Whole adds the frame picture to the content. Lines, Circles and Labels then append each
 * part in Parts order, and the merge is rebuilt on every read.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
///     Готовый рисунок одного листа. <see cref="Left" /> — смещение его участка по
///     горизонтали, чтобы лист уложился на свой печатный лист.
/// </summary>
public sealed class SheetDrawing
{
    public SheetDrawing(int number, double left, SheetPicture picture)
        : this(number, left, picture, ImmutableArray<SheetPart>.Empty)
    {
        Guard.ThrowIf.Argument.IsNull(picture);
    }

    public SheetDrawing(int number, double left, SheetPicture picture, ImmutableArray<SheetPart> parts)
    {
        Guard.ThrowIf.Argument.IsNull(picture);
        Number = number;
        Left = left;
        Picture = picture;
        Parts = parts;
    }

    public int Number { get; }

    public double Left { get; }

    public SheetPicture Picture { get; }

    public ImmutableArray<SheetPart> Parts { get; }

    public SheetFrame? Frame { get; init; }

    /// <summary>
    ///     Всё, что положено в чертёж: рисунок и кадр.
    /// </summary>
    public SheetPicture Whole => Frame is null ? Picture : Picture.With(Frame.Picture);

    public SheetDrawing WithoutFrame()
    {
        // Frame is left unset, so the copy keeps its content and parts but has no frame.
        return new SheetDrawing(Number, Left, Picture, Parts);
    }

    public ImmutableArray<SchemeSegment> Lines => Everything.Lines;
    public ImmutableArray<SchemeCircle> Circles => Everything.Circles;
    public ImmutableArray<SchemeLabel> Labels => Everything.Labels;

    private SheetPicture Everything => Parts.Aggregate(Whole, (picture, part) => picture.With(part.Picture));
}

/// <summary>
/// Pairs the drawn frame picture with the stamp that is used when a frame block is placed instead.
/// </summary>
public sealed record SheetFrame(SheetPicture Picture, SheetStamp Stamp);

public sealed record SheetPart(string Kind, SheetPicture Picture);
