using System;
using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
/// Лист чертежа схемы.
/// </summary>
public interface ISheetDocument
{
    /// <summary>
    /// Чертит схему по раскладке, надписи — стилем <paramref name="styleName" />.
    /// </summary>
    void Create(string styleName, Func<SheetText, ImmutableArray<SheetDrawing>> arrange);
}
