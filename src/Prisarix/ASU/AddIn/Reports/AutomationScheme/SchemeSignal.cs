using System;
using System.Collections.Immutable;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Представляет описание сигнала схемы автоматизации.
/// </summary>
public sealed class SchemeSignal
{
    /// <summary>
    /// Defaults to an empty array rather than default, so a signal built without an initializer can
    /// be enumerated safely. Setting it to default in an initializer brings back the throwing
    /// state.
    /// </summary>
    public ImmutableArray<SchemeAction> Actions { get; init; } = [];

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="SchemeSignal"/>.
    /// </summary>
    /// <param name="key">
    /// Ключ сигнала.
    /// </param>
    /// <param name="caption">
    /// Подпись к сигналу.
    /// </param>
    /// <param name="kind">
    /// Тип порта.
    /// </param>
    public SchemeSignal(SchemeSignalKey key, String caption, SchemeKind kind)
    {
        // Caption and kind must be non-null. The key is a value type and needs no check.
        Guard.ThrowIf.Argument.IsNull(caption);
        Guard.ThrowIf.Argument.IsNull(kind);
        this.Key = key;
        this.Caption = caption;
        this.Kind = kind;
    }

    /// <summary>
    /// Возвращает ключ сигнала.
    /// </summary>
    public SchemeSignalKey Key { get; }

    /// <summary>
    /// Возвращает подпись к сигналу.
    /// </summary>
    public String Caption { get; }

    /// <summary>
    /// Возвращает тип порта.
    /// </summary>
    public SchemeKind Kind { get; }
}
