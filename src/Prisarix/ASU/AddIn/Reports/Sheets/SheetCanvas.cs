/*
 * Collects the lines, circles and labels of one numbered sheet in builders, adding the sheet's
 * Left to every x so callers draw in local sheet coordinates. Rectangle and Title are built on
 * Line and Label, and Picture takes a snapshot of the builders at the moment it is read. Build
 * draws the outer border and corner stamp on a separate canvas with the same number. That keeps
 * the frame apart from the content, so it can later be dropped in favour of a placed frame block.
 */
using System.Collections.Immutable;
using Prisarix.Acad;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

public sealed class SheetCanvas
{
    private const double StampTextMargin = 2;

    private readonly int _number;
    private readonly ImmutableArray<SchemeSegment>.Builder _lines = ImmutableArray.CreateBuilder<SchemeSegment>();
    private readonly ImmutableArray<SchemeCircle>.Builder _circles = ImmutableArray.CreateBuilder<SchemeCircle>();
    private readonly ImmutableArray<SchemeLabel>.Builder _labels = ImmutableArray.CreateBuilder<SchemeLabel>();

    public SheetCanvas(int number)
    {
        _number = number;
        // Left comes from A3Sheet.LeftOf for this number and stays fixed for the canvas. Segment,
        // Circle and both label methods add it to x, while y is used as given.
        Left = A3Sheet.LeftOf(number);
    }

    public double Left { get; }

    /// <summary>
    /// Each read copies the builders into new immutable arrays, so a picture taken earlier does not
    /// change when more is drawn.
    /// </summary>
    public SheetPicture Picture => new(_lines.ToImmutable(), _circles.ToImmutable(), _labels.ToImmutable());

    public void Line(double x1, double y1, double x2, double y2)
    {
        _lines.Add(Segment(x1, y1, x2, y2));
    }

    public void DashedLine(double x1, double y1, double x2, double y2)
    {
        // The segment is shifted first and then split by Dashes, so every dash piece is already in
        // sheet position.
        _lines.AddRange(Segment(x1, y1, x2, y2).Dashes());
    }

    public void Rectangle(double left, double bottom, double right, double top)
    {
        Line(left, bottom, right, bottom);
        Line(right, bottom, right, top);
        Line(right, top, left, top);
        Line(left, top, left, bottom);
    }

    public void Circle(double x, double y, double radius)
    {
        _circles.Add(new SchemeCircle(new Point3d(Left + x, y, 0), radius));
    }

    public void Label(double x, double y, string text, double height, RpAlign align)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        _labels.Add(new SchemeLabel(new Point3d(Left + x, y, 0), text, height, align, false));
    }

    public void VerticalLabel(double x, double y, string text, double height)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        _labels.Add(new SchemeLabel(new Point3d(Left + x, y, 0), text, height, RpAlign.BottomLeft, true));
    }

    /// <summary>
    /// The added picture's items are appended as they are, with no Left shift applied.
    /// </summary>
    public void Add(SheetPicture picture)
    {
        Guard.ThrowIf.Argument.IsNull(picture);
        _lines.AddRange(picture.Lines);
        _circles.AddRange(picture.Circles);
        _labels.AddRange(picture.Labels);
    }

    public void Title(string title, double textHeight)
    {
        Guard.ThrowIf.Argument.IsNull(title);
        // An empty title draws nothing, while a null one throws.
        if (title.Length > 0)
        {
            Label(25, 287, title, textHeight, RpAlign.BaseLeft);
        }
    }

    public SheetDrawing Build(int sheetCount, string documentName, double textHeight)
    {
        Guard.ThrowIf.Argument.IsNull(documentName);
        return Build(sheetCount, documentName, textHeight, ImmutableArray<SheetPart>.Empty);
    }

    public SheetDrawing Build(int sheetCount, string documentName, double textHeight, ImmutableArray<SheetPart> parts)
    {
        Guard.ThrowIf.Argument.IsNull(documentName);
        // A fresh canvas keeps the frame out of this canvas's builders, so calling Build twice
        // does not stack two frames into the content.
        var frame = new SheetCanvas(_number);
        frame.Frame(sheetCount, documentName, textHeight);
        return new SheetDrawing(_number, Left, Picture, parts)
        {
            Frame = new SheetFrame(frame.Picture, new SheetStamp(_number, sheetCount, documentName))
        };
    }

    private void Frame(int sheetCount, string documentName, double textHeight)
    {
        Rectangle(0, 0, A3Sheet.Width, A3Sheet.Height);
        Rectangle(20, 5, A3Sheet.Width - 5, A3Sheet.Height - 5);

        // The first sheet gets a taller stamp: its top is at 5 + 55 = 60, against 5 + 15 = 20 on
        // every other sheet.
        var stampTop = 5 + (_number == 1 ? 55 : 15);
        Rectangle(230, 5, A3Sheet.Width - 5, stampTop);

        var sheet = string.Format(AsuAddinLocalizationDictionary.Лист_0_.GetLocalizedString(),
            _number.ToString(System.Globalization.CultureInfo.InvariantCulture));
        if (_number == 1)
        {
            Line(230, 20, A3Sheet.Width - 5, 20);
            // The document name is centred in the band above y 20, so on sheet one its anchor is
            // at y (20 + 60) / 2 = 40.
            Label((230 + A3Sheet.Width - 5) / 2.0, (20 + stampTop) / 2.0, documentName, textHeight, RpAlign.TopCenter);
            // Only sheet one adds the total count, so its label reads as the number followed by "
            // / " and sheetCount.
            sheet += " / " + sheetCount.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        Label(A3Sheet.Width - 7, 12.5, sheet, textHeight, RpAlign.BottomRight);
    }

    private SchemeSegment Segment(double x1, double y1, double x2, double y2)
    {
        return new SchemeSegment(new Point3d(Left + x1, y1, 0), new Point3d(Left + x2, y2, 0));
    }
}
