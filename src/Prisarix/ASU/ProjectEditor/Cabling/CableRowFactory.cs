using System;
using System.Globalization;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.ProjectEditor.Cables;

namespace Prisarix.ASU.ProjectEditor.Cabling;

/// <summary>
/// Составляет строку таблицы кабелей — отображаемые поля вместе с ключом аккордеона —
/// из кабеля проекта.
/// </summary>
internal sealed class CableRowFactory
{
    /// <summary>Знаков после запятой у длин в метрах.</summary>
    private const int MetresDigits = 2;

    /// <summary>Поля кабеля строки.</summary>
    private readonly Func<RowCable, CableFields> _fieldsOf;

    /// <summary>
    /// Сервис составления строк таблицы кабелей.
    /// </summary>
    /// <param name="routes">Маршруты пролётов; нет — длины пролётов пусты.</param>
    /// <param name="fieldsOf">Поля кабеля строки.</param>
    public CableRowFactory(CableRoutes? routes, Func<RowCable, CableFields> fieldsOf)
    {
        // Routes may be null and then every length column is empty; only the field lookup is
        // required.
        Guard.ThrowIf.Argument.IsNull(fieldsOf);
        Routes = routes;
        _fieldsOf = fieldsOf;
    }

    /// <summary>
    /// Маршруты пролётов.
    /// </summary>
    public CableRoutes? Routes { get; }

    /// <summary>
    /// Составляет строку по кабелю проекта.
    /// </summary>
    public CableRow RowOf(CableOfLine cable)
    {
        Guard.ThrowIf.Argument.IsNull(cable);
        var span = cable.Span;
        var length = Routes?.LengthOf(span.Key);
        // Length and LengthWithReserve are either both filled or both empty, since both come from
        // the same route length.
        var row = new CableRow
        {
            Number = cable.Number,
            CableType = cable.Line.Cable?.DbName ?? string.Empty,
            Start = span.From.Title,
            End = span.To.Title,
            Length = length.HasValue ? Metres(length.Value.Metres) : string.Empty,
            LengthWithReserve = length.HasValue ? Metres(length.Value.WithReserveMetres) : string.Empty,
            Manual = span.Manual.IsSet ? Metres(span.Manual.Metres) : string.Empty,
            State = CableSpanStateTexts.Text(span.StateIn(Routes)),
            Key = CableRowKeys.Of(span.Key),
            Source = cable,
        };
        // The row key uses the span key while the fields are looked up by the line and span pair.
        row.CableBy(FieldsOf(new RowCable(cable.Line.Key, span.Key)));
        return row;
    }

    /// <summary>
    /// Поля кабеля строки.
    /// </summary>
    public CableFields FieldsOf(RowCable cable)
    {
        return _fieldsOf(cable);
    }

    /// <summary>
    /// Длина строкой с фиксированной точностью.
    /// </summary>
    private static string Metres(double metres)
    {
        // Rounds to two digits without padding, so 3.5 m shows as "3.5", unlike the "F2" format in
        // CablePath.
        return Math.Round(metres, MetresDigits).ToString(CultureInfo.CurrentCulture);
    }
}
