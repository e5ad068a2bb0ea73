using System;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
///     Текст, по которому измеряют листы: его высота и ширина строки.
/// </summary>
public readonly record struct SheetText(double Height, Func<string, double> WidthOf);
