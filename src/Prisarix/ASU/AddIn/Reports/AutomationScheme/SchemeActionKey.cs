using System;
using System.Diagnostics;
using System.Globalization;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Представляет ключ действия сигнала схемы автоматизации.
/// </summary>
/// <remarks>
/// Инициализирует новый экземпляр структуры <see cref="SchemeActionKey"/>.
/// </remarks>
/// <param name="Device">
/// Ключ устройства.
/// </param>
/// <param name="Signal">
/// Ключ сигнала.
/// </param>
/// <param name="ActionId">
/// Идентификатор действия.
/// </param>
[DebuggerDisplay("{Text}")]
public readonly record struct SchemeActionKey(SchemeDeviceKey Device, SchemeSignalKey Signal, Int32 ActionId)
{
    /// <summary>
    /// Возвращает строковое представление ключа.
    /// </summary>
    public String Text => FormattableString.Invariant($"{Device.Text}.{Signal.Text}.A{ActionId}");
}
