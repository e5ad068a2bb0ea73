using System.Collections.Immutable;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Представляет описание листа схемы автоматизации.
/// </summary>
public sealed class SchemeSheet
{
    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="SchemeSheet"/>.
    /// </summary>
    /// <param name="drawing">
    /// Описание графического представления листа.
    /// </param>
    /// <param name="signals">
    /// Сигналы, размещённые на листе.
    /// </param>
    /// <param name="devices">
    /// Устройства, размещённые на листе.
    /// </param>
    public SchemeSheet(SheetDrawing drawing, ImmutableArray<PlacedSignal> signals, ImmutableArray<SheetSymbol> devices)
    {
        // Only the drawing is checked. Signals and devices are stored as given, so a default array
        // reaches readers unchanged and throws when enumerated.
        Guard.ThrowIf.Argument.IsNull(drawing);
        // All three values are set once in the constructor and the properties have no setters, so
        // a sheet cannot change after it is built.
        this.Drawing = drawing;
        this.Signals = signals;
        this.Devices = devices;
    }

    /// <summary>
    /// Возвращает описание графического представления листа.
    /// </summary>
    public SheetDrawing Drawing { get; }

    /// <summary>
    /// Возвращает сигналы, размещённые на листе.
    /// </summary>
    public ImmutableArray<PlacedSignal> Signals { get; }

    /// <summary>
    /// Возвращает устройства, размещённые на листе.
    /// </summary>
    public ImmutableArray<SheetSymbol> Devices { get; }
}
