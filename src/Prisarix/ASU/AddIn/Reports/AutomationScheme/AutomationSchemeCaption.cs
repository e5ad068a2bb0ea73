using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Правило составления подписи сигнала на схеме автоматизации: какие части текста сигнала
/// входят в подпись.
/// </summary>
/// <param name="ShowsName">Показывать ли название.</param>
/// <param name="ShowsRange">Показывать ли диапазон сигнала.</param>
/// <param name="ShowsSignalType">Показывать ли тип сигнала.</param>
/// <param name="ShowsConnectionScheme">Показывать ли схему подключения.</param>
public sealed record AutomationSchemeCaption(bool ShowsName, bool ShowsRange, bool ShowsSignalType, bool ShowsConnectionScheme)
{
    private const string Separator = ", ";

    /// <summary>
    /// By default the caption shows the name and the range, without signal type or connection
    /// scheme.
    /// </summary>
    public static AutomationSchemeCaption Default { get; } = new(true, true, false, false);

    /// <summary>
    /// Подпись из <paramref name="text"/> по правилу; её части разделяются запятой и пробелом,
    /// пустые пропускаются. <paramref name="signalType"/> передаётся отдельно.
    /// </summary>
    public string Of(AsuSignalText text, string signalType)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Guard.ThrowIf.Argument.IsNull(signalType);
        // The slots keep a fixed order: name, range, signal type, connection scheme.
        var parts = new[] { ShowsName ? text.Name : string.Empty,
                            ShowsRange ? text.Range.Text : string.Empty,
                            ShowsSignalType ? signalType : string.Empty,
                            ShowsConnectionScheme ? text.ConnectionScheme : string.Empty };
        // Empty parts are dropped, so no separator doubles or dangles. Example: name "T1", an
        // empty range and a shown type "AI" give "T1, AI".
        return string.Join(Separator, parts.Where(part => part.Length > 0));
    }
}
