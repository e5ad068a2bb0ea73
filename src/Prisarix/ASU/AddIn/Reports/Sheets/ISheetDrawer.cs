using System.Collections.Immutable;
using Prisarix.Acad;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
/// Переносит раскладку листов в объекты чертежа.
/// </summary>
public interface ISheetDrawer
{
    /// <summary>
    /// Чертит раскладку на странице.
    /// </summary>
    void Draw(IRpBlock page, ImmutableArray<SheetDrawing> sheets, string textStyle, double scale);
}
