using Prisarix.Data;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.Assistant.Catalog;

public sealed class RecordValues
{
    private readonly ImmutableArray<FieldValue> _values;
    private readonly ImmutableArray<FieldValue> _required;

    /// <summary>
    /// Required values are picked once here, so Designation and IsHeldBy both follow the catalog's
    /// Required flags as they stood at construction.
    /// </summary>
    internal RecordValues(ImmutableArray<FieldValue> values)
    {
        _values = values;
        _required = values.Where(value => value.Field.Catalog.Required).ToImmutableArray();
        // Texts of the required values in their original order, space-separated; no required
        // values gives an empty designation.
        Designation = string.Join(" ", _required.Select(value => value.Text));
    }

    public string Designation { get; }

    public void WriteTo(IDbObject record)
    {
        Guard.ThrowIf.Argument.IsNull(record, nameof(record));

        // Writes every value, not just the required ones.
        foreach(var value in _values)
        {
            value.WriteTo(record);
        }
    }

    public bool IsHeldBy(IDbObject record)
    {
        Guard.ThrowIf.Argument.IsNull(record, nameof(record));

        // With no required values nothing matches, so an empty set never claims every record.
        return !_required.IsEmpty && _required.All(value => value.IsIn(record));
    }

    /// <summary>
    /// Запись таблицы <paramref name="table"/> базы <paramref name="source"/>, у которой те же
    /// обязательные значения, кроме записи <paramref name="self"/>; <c>null</c>, если такой нет или
    /// обязательных значений нет.
    /// </summary>
    public ICatalogEntry? TwinIn(ICatalogBase source, CatalogTable table, int? self = null)
    {
        Guard.ThrowIf.Argument.IsNull(source, nameof(source));
        Guard.ThrowIf.Argument.IsNull(table, nameof(table));

        return Designation.Length == 0
            ? null
            : source.Search(table, CatalogQuery.Any)
                .FirstOrDefault(entry => entry.Id != self && IsHeldBy(entry.Record));
    }

    /// <summary>
    /// Значение, заданное полю <paramref name="field"/>; <c>null</c>, если его не задавали.
    /// </summary>
    internal FieldValue? ValueOf(RecordFields.Field field)
    {
        Guard.ThrowIf.Argument.IsNull(field, nameof(field));
        return _values.Where(value => value.Field.Catalog.Name == field.Catalog.Name)
            .Select(value => (FieldValue?)value)
            .FirstOrDefault();
    }
}
