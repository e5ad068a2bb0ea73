using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.Data;
using Prisarix.ASU.Assistant.Calls;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// Поля записи и их перевод между текстом и записью.
/// </summary>
public sealed class RecordFields
{
    /// <summary>
    /// Так просят поле-обозначение, если у вида нет поля с таким именем.
    /// </summary>
    private const string DesignationName = "NAME";

    private readonly string _recordName;
    private readonly ImmutableArray<Field> _fields;

    private RecordFields(string recordName, ImmutableArray<Field> fields)
    {
        _recordName = recordName;
        _fields = fields;
    }

    public static RecordFields Of(ICatalog catalog, CatalogTable table) =>
        Of(catalog, table, "A record of kind " + table.Kind);

    /// <summary>
    /// Поля записи таблицы; <paramref name="recordName"/> называет запись в сообщениях об ошибках.
    /// </summary>
    public static RecordFields Of(ICatalog catalog, CatalogTable table, string recordName)
    {
        ArgumentNullException.ThrowIfNull(recordName);
        ArgumentNullException.ThrowIfNull(catalog);
        ArgumentNullException.ThrowIfNull(table);

        var fields = ImmutableArray.CreateBuilder<Field>();
        // Fields whose type has no kind are silently left out; they cannot be read, shown or
        // required by Read.
        foreach (var definition in catalog.FieldsOf(table))
        {
            var kind = FieldKind.Of(definition.Type);
            if (kind is not null)
            {
                fields.Add(new Field(definition, kind));
            }
        }

        return new RecordFields(recordName, fields.ToImmutable());
    }

    /// <summary>
    /// Поля новой записи со значениями по умолчанию.
    /// </summary>
    public ImmutableArray<FieldView> OfNewRecord() =>
        _fields.Select(field => field.View(field.Catalog.Default, field.Kind.Values)).ToImmutableArray();

    /// <summary>
    /// Поля записи, значения которых отличаются от значений по умолчанию.
    /// </summary>
    public ImmutableArray<FieldView> ChangedIn(IDbObject record)
    {
        ArgumentNullException.ThrowIfNull(record);

        var changed = ImmutableArray.CreateBuilder<FieldView>();
        foreach (var field in _fields)
        {
            var view = field.View(field.Catalog.Read(record), ImmutableArray<string>.Empty);
            // Compared as written text, so a default of null and a value of 0 count as equal for
            // integer fields.
            if (view.Value != field.Kind.Write(field.Catalog.Default))
            {
                changed.Add(view);
            }
        }

        return changed.ToImmutable();
    }

    /// <summary>
    /// Разбирает значения, заданные по имени или названию поля, и проверяет, что обязательные
    /// поля заполнены.
    /// </summary>
    public RecordValues Read(ImmutableArray<CreateRecordField> given)
    {
        var values = ImmutableArray.CreateBuilder<FieldValue>(given.Length);
        foreach (var entry in given)
        {
            var field = Named(ToolArgs.Required(entry.Field, "field"));
            // Name and title point to the same field, so giving both is also rejected as a
            // duplicate.
            if (values.Any(read => read.Field == field))
            {
                throw new ToolFailure("invalid_argument",
                    $"The field {field.Catalog.Title} is given twice");
            }

            var typed = ToolArgs.Required(entry.Value, "value");
            // Text the kind cannot read fails with the allowed values attached, empty for kinds
            // that cannot list them.
            var value = field.Kind.Read(typed)
                        ?? throw new ToolFailure("invalid_argument",
                            $"'{typed.Trim()}' is no {field.Kind.Name} for {field.Catalog.Title}",
                            field.Kind.Values);
            values.Add(new FieldValue(field, value));
        }

        // A required field given as empty text, for example blank text after trimming, still
        // counts as missing.
        if (_fields.FirstOrDefault(field =>
                field.Catalog.Required &&
                !values.Any(read => read.Field == field && read.Text.Length > 0)) is { } missing)
        {
            throw new ToolFailure("invalid_argument",
                $"The field {missing.Catalog.Name} ({missing.Catalog.Title}) is required: give it");
        }

        // The builder capacity equals given.Length and each entry adds exactly one value, so
        // MoveToImmutable does not throw.
        return new RecordValues(values.MoveToImmutable());
    }

    /// <summary>
    /// Разбирает изменённые поля уже созданной записи. Обязательное поле, которое не задано,
    /// сохраняет своё значение в записи; заданное пустым — ошибка.
    /// </summary>
    public RecordValues ReadChanges(ImmutableArray<CreateRecordField> given)
    {
        var values = ImmutableArray.CreateBuilder<FieldValue>(given.Length);
        foreach (var entry in given)
        {
            var field = Named(ToolArgs.Required(entry.Field, "field"));
            // Name and title resolve alike, so a field given once by each is a repeat too.
            if (values.Any(read => read.Field == field))
            {
                throw new ToolFailure("invalid_argument",
                    $"The field {field.Catalog.Title} is given twice");
            }

            var typed = ToolArgs.Required(entry.Value, "value");
            var value = field.Kind.Read(typed)
                        ?? throw new ToolFailure("invalid_argument",
                            $"'{typed.Trim()}' is no {field.Kind.Name} for {field.Catalog.Title}",
                            field.Kind.Values);
            values.Add(new FieldValue(field, value));
        }

        if (values.FirstOrDefault(value => value.Field.Catalog.Required && value.Text.Length == 0) is
            { Field: { } blank })
        {
            throw new ToolFailure("invalid_argument",
                $"The field {blank.Catalog.Name} ({blank.Catalog.Title}) is required: it cannot be blank");
        }

        return new RecordValues(values.MoveToImmutable());
    }

    /// <summary>
    /// Значения обязательных полей записи после изменения: изменённое, где оно задано, иначе то,
    /// что стоит в записи.
    /// </summary>
    public RecordValues AfterChanges(IDbObject record, RecordValues changes)
    {
        ArgumentNullException.ThrowIfNull(record);
        ArgumentNullException.ThrowIfNull(changes);

        return new RecordValues(_fields
            .Where(field => field.Catalog.Required)
            .Select(field => changes.ValueOf(field) ?? new FieldValue(field, field.Catalog.Read(record)!))
            .ToImmutableArray());
    }

    private Field Named(string name)
    {
        var folded = CatalogText.Fold(name.Trim());
        var found = _fields.FirstOrDefault(field =>
            CatalogText.Fold(field.Catalog.Name) == folded ||
            CatalogText.Fold(field.Catalog.Title) == folded);

        // "name" falls back to the designation only when no field is called or titled that; with
        // zero or several required fields it stays unknown.
        found ??= folded == DesignationName ? Designation() : null;

        return found ?? throw new ToolFailure("invalid_argument",
            $"{_recordName} has no field '{name.Trim()}': leave it out, or take the name or the title of a field describe lists",
            _fields.Select(field => field.Catalog.Name + " (" + field.Catalog.Title + ")").ToImmutableArray());
    }

    /// <summary>
    /// Единственное обязательное поле вида, его и называют словом name.
    /// </summary>
    private Field? Designation()
    {
        var required = _fields.Where(field => field.Catalog.Required).ToImmutableArray();
        // Having zero or several required fields makes the word ambiguous, so no field is picked.
        return required.Length == 1 ? required[0] : null;
    }

    /// <summary>
    /// Поле записи: его описание и вид значения.
    /// </summary>
    internal sealed record Field(ICatalogField Catalog, FieldKind Kind)
    {
        public FieldView View(object? value, ImmutableArray<string> values) =>
            new(Catalog.Name, Catalog.Title, Kind.Name, values, Kind.Write(value), Catalog.Required);
    }
}
