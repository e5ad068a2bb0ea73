using System;
using System.Collections.Immutable;

namespace Prisarix.ASU.Core.ProjectModel.Store;

/// <summary>
/// Снимок полей строки.
/// </summary>
public sealed class RowImage
{
    private readonly ImmutableArray<RowField> _fields;
    private readonly ImmutableArray<object?> _values;

    private RowImage(ImmutableArray<RowField> fields, ImmutableArray<object?> values)
    {
        _fields = fields;
        _values = values;
    }

    /// <summary>
    /// Снимает поля строки.
    /// </summary>
    /// <param name="fields">Перечень полей таблицы.</param>
    /// <param name="row">Снимаемая строка.</param>
    /// <returns>Снимок полей строки.</returns>
    public static RowImage Of(ImmutableArray<RowField> fields, object row)
    {
        Guard.ThrowIf.Argument.IsNull(row);

        // Values are kept in the same order as fields; Matches, CanApply and ApplyTo all pair them
        // by index.
        var values = ImmutableArray.CreateBuilder<object?>(fields.Length);
        foreach (var field in fields)
            values.Add(field.Read(row));
        return new RowImage(fields, values.MoveToImmutable());
    }

    /// <summary>
    /// Признает, что состояние строки не переменилось.
    /// </summary>
    /// <param name="other">Снимок другого состояния.</param>
    /// <returns>True, если все поля снимков равны.</returns>
    public bool Matches(RowImage other)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        // Snapshots of different tables may differ in length; they are never equal.
        if (_values.Length != other._values.Length)
            return false;
        for (var i = 0; i < _values.Length; i++)
        {
            // Uses object.Equals, so references compare by the row type's own equality, and two
            // nulls are equal.
            if (!Equals(_values[i], other._values[i]))
                return false;
        }

        return true;
    }

    /// <summary>
    /// Признает, что каждая ссылка состояния отсылает в существующую строку.
    /// </summary>
    /// <param name="rows">Живые строки проекта.</param>
    /// <returns>True, если каждая ссылка состояния отсылает в существующую строку.</returns>
    /// <exception cref="ArgumentNullException">Не задан набор строк.</exception>
    public bool CanApply(ProjectRows rows)
    {
        Guard.ThrowIf.Argument.IsNull(rows);

        for (var i = 0; i < _fields.Length; i++)
        {
            var parentTable = _fields[i].ParentTable;
            // Only an int value is looked up by id in its parent table; null and values of other
            // types pass unchecked.
            if (parentTable is not null && _values[i] is int id && rows.Find(parentTable, id) is null)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Переносит поля состояния в строку.
    /// </summary>
    /// <param name="row">Строка, которой возвращается состояние.</param>
    /// <param name="rows">Живые строки проекта.</param>
    /// <exception cref="ArgumentNullException">Не задана строка или не задан набор строк.</exception>
    public void ApplyTo(object row, ProjectRows rows)
    {
        Guard.ThrowIf.Argument.IsNull(row);
        Guard.ThrowIf.Argument.IsNull(rows);

        for (var i = 0; i < _fields.Length; i++)
        {
            var field = _fields[i];
            var parentTable = field.ParentTable;
            // A stored int id is swapped for the live row found now, so the row points at the
            // current object and not a stale one; call CanApply first or a missing parent is
            // written as null.
            var value = parentTable is not null && _values[i] is int id
                ? rows.Find(parentTable, id)
                : _values[i];
            field.Write(row, value);
        }
    }
}
