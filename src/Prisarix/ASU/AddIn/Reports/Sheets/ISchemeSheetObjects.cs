using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.Acad;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
/// Объекты вида схемы, вычисленные по чертежу.
/// </summary>
public interface ISchemeSheetObjects
{
    /// <summary>
    /// Рисованные символы вида.
    /// </summary>
    ImmutableArray<DrawnSymbol> Drawn();

    /// <summary>
    /// Подмножество объектов, рисующих условные обозначения листов.
    /// </summary>
    ImmutableArray<DrawnSymbol> Picked(IEnumerable<IAcadObject> objects);

    /// <summary>
    /// Лист вида схемы, оформленный нарисованными объектами.
    /// </summary>
    int? PaperOf(IEnumerable<IAcadObject> objects);

    /// <summary>
    /// Takes the same drawn objects as Picked and PaperOf. The result tells the caller whether
    /// anything was done.
    /// </summary>
    bool ReturnHome(IEnumerable<IAcadObject> objects);

    /// <summary>
    /// Переписывает нарисованные условные обозначения листов схемы новым их составом.
    /// </summary>
    bool Redraw(
        int paperId,
        ImmutableArray<SheetDrawing> sheets,
        ImmutableArray<SheetSymbol> symbols);
}
