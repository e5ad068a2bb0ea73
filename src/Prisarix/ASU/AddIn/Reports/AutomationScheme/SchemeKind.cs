using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Представляет тип порта устройства схемы автоматизации.
/// </summary>
/// <remarks>
/// Инициализирует новый экземпляр структуры <see cref="SchemeKind"/>.
/// </remarks>
/// <param name="Title">
/// Наименование.
/// </param>
/// <param name="Channel">
/// Обозначение канала.
/// </param>
public sealed record SchemeKind(string Title, string Channel)
{
    /// <summary>
    /// Возвращает экземпляр типа порта на основе описания из справочника.
    /// </summary>
    /// <param name="kind">
    /// Тип порта.
    /// </param>
    public static SchemeKind Of(PortKind kind)
    {
        // Copies the reference-book title and designation into an independent record, so the
        // scheme holds no reference to the PortKind itself.
        Guard.ThrowIf.Argument.IsNull(kind);
        return new SchemeKind(kind.Title, kind.Designation);
    }
}
