using System.Collections.Immutable;
using System.Globalization;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Указатель перехода для прерванной линии: штриховой отрезок от начала линии вниз под фигуру и номер страницы
/// под его концом.
/// </summary>
internal static class LineBreak
{
    /// <summary>
    /// Расстояние от низа фигуры до конца штрихового отрезка.
    /// </summary>
    private const double Length = 8;

    /// <summary>
    /// Указатель возле начала пробега и номер страницы.
    /// </summary>
    public static SheetPicture Of(Point3d start, double symbolBottom, int number, double textHeight)
    {
        // The end sits a fixed 8 mm below the symbol bottom, straight down from the start, at zero
        // Z.
        var end = new Point3d(start.X, symbolBottom - Length, 0);
        // Номер страницы под концом отрезка.
        var pointer = new SchemeLabel(new Point3d(end.X, end.Y - 1, 0), number.ToString(CultureInfo.InvariantCulture),
            textHeight, Prisarix.Acad.RpAlign.Right);
        // The picture has only the dashed segment and the page label, and no circles.
        return new SheetPicture(new SchemeSegment(start, end).Dashes(), ImmutableArray<SchemeCircle>.Empty,
            ImmutableArray.Create(pointer));
    }
}
