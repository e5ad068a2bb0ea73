using System.Collections.Immutable;
using System.Linq;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;

namespace Prisarix.CAE.AiBridge.Catalog;

/// <summary>
/// The fields of a catalog table: the contract a tool validates new records against, and the one they
/// read and write them by.
/// </summary>
public sealed class RecordFields
{
    private const string DesignationName = "NAME";

    private readonly string _recordName;
    private readonly ImmutableArray<Field> _fields;

    private RecordFields(string recordName, ImmutableArray<Field> fields)
    {
        _recordName = recordName;
        _fields = fields;
    }

    /// <summary>
    /// The fields of a table, each with its kind. A field whose kind the bridge cannot type is skipped.
    /// </summary>
    /// <param name="catalog">The access to the catalogs.</param>
    /// <param name="table">The table whose fields these are.</param>
    /// <param name="recordName">The singular noun a wrong field is reported as, such as Material.</param>
    public static RecordFields Of(ICatalog catalog, ICatalogTable table, string recordName)
    {
        Guard.ThrowIf.Argument.IsNull(catalog);
        Guard.ThrowIf.Argument.IsNull(table);
        Guard.ThrowIf.Argument.IsNull(recordName);

        var builder = ImmutableArray.CreateBuilder<Field>();
        foreach (ICatalogField catalogField in catalog.FieldsOf(table))
        {
            var kind = FieldKind.For(catalogField.Type);
            if (kind == null) continue;
            builder.Add(new Field(catalogField, kind));
        }

        return new RecordFields(recordName, builder.ToImmutable());
    }

    /// <summary>The fields of a record about to be created, each set to its default.</summary>
    public ImmutableArray<FieldView> OfNewRecord() =>
        _fields.Select(field => field.View(field.Catalog.Default, field.Kind.Values)).ToImmutableArray();

    /// <summary>The fields of a record, those of them whose value differs from the default.</summary>
    /// <param name="record">The record.</param>
    public ImmutableArray<FieldView> ChangedIn(IDbObject record)
    {
        Guard.ThrowIf.Argument.IsNull(record);

        // A field counts as changed when its value, written as text, differs from its default
        // written the same way; comparing the written strings rather than the objects lets a
        // default and a read value of different boxed instances still match.
        return _fields.Select(field => (Field: field, View: field.View(field.Catalog.Read(record), ImmutableArray<string>.Empty)))
            .Where(read => read.View.Value != read.Field.Kind.Write(read.Field.Catalog.Default))
            .Select(read => read.View)
            .ToImmutableArray();
    }

    /// <summary>
    /// Reads the changed fields of a record about to be created, each to its default unless given in
    /// <paramref name="given"/>.
    /// </summary>
    /// <param name="given">The changed fields.</param>
    /// <exception cref="ToolFailure">When a field is repeated, is unknown, holds no value of its kind, or is required and not given</exception>
    public RecordValues Read(ImmutableArray<CreateRecordField> given)
    {
        ImmutableArray<FieldValue> values = ValuesOf(given);

        // A required field passes only when given with non-empty text, so a blank value counts the
        // same as leaving it out.
        Field? missing = _fields.FirstOrDefault(field =>
            field.Catalog.Required
            && !values.Any(read => read.Field == field && read.Text.Length > 0));
        if (missing is not null)
            throw new ToolFailure("invalid_argument",
                $"The field {missing.Catalog.Name} ({missing.Catalog.Title}) is required: give it");

        return new RecordValues(values);
    }

    /// <summary>
    /// Reads the changed fields of a record already created, each kept at its
    /// <paramref name="given"/> value rather than defaulted.
    /// </summary>
    /// <param name="given">The fields whose value changed.</param>
    /// <exception cref="ToolFailure">When a field is repeated, is unknown, holds no value of its kind, or is required and left blank</exception>
    public RecordValues ReadChanges(ImmutableArray<CreateRecordField> given)
    {
        ImmutableArray<FieldValue> values = ValuesOf(given);

        // Only the given fields are checked here: a required field left out keeps what the record
        // holds, and only one given blank fails.
        Field? blank = values
            .Where(value => value.Field.Catalog.Required && value.Text.Length == 0)
            .Select(value => value.Field)
            .FirstOrDefault();
        if (blank is not null)
            throw new ToolFailure("invalid_argument",
                $"The field {blank.Catalog.Name} ({blank.Catalog.Title}) is required: it cannot be blank");

        return new RecordValues(values);
    }

    /// <summary>
    /// The values of the required fields after changing a record: the changed value where one is
    /// given, otherwise the one the record holds.
    /// </summary>
    /// <param name="record">The record before the change.</param>
    /// <param name="changes">The changed fields.</param>
    public RecordValues AfterChanges(IDbObject record, RecordValues changes)
    {
        Guard.ThrowIf.Argument.IsNull(record);
        Guard.ThrowIf.Argument.IsNull(changes);

        return new RecordValues(_fields
            .Where(field => field.Catalog.Required)
            .Select(field => changes.ValueOf(field) ?? new FieldValue(field, field.Catalog.Read(record)))
            .ToImmutableArray());
    }

    private ImmutableArray<FieldValue> ValuesOf(ImmutableArray<CreateRecordField> given)
    {
        ImmutableArray<FieldValue>.Builder builder = ImmutableArray.CreateBuilder<FieldValue>(given.Length);
        foreach (CreateRecordField changed in given)
        {
            Field field = Named(ToolArgs.Required(changed.Field, "field"));
            // The lookup resolves names and titles alike, so giving a field once by name and once
            // by title is caught here as a repeat.
            if (builder.Any(read => read.Field == field))
                throw new ToolFailure("invalid_argument", $"The field {field.Catalog.Title} is given twice");

            string value = ToolArgs.Required(changed.Value, "value");
            // A null from the kind means the text is no value of that kind; the failure lists the
            // kind's values so the caller can pick one.
            object read = field.Kind.Read(value) ?? throw new ToolFailure("invalid_argument",
                $"'{value.Trim()}' is no {field.Kind.Name} for {field.Catalog.Title}", field.Kind.Values);
            builder.Add(new FieldValue(field, read));
        }

        // MoveToImmutable needs the count to equal the capacity; every pass either adds one value
        // or throws, so the builder ends holding exactly given.Length values.
        return builder.MoveToImmutable();
    }

    /// <summary>The field of this record a name is the name or the title of.</summary>
    /// <param name="name">The name or the title of the field.</param>
    private Field Named(string name)
    {
        string folded = CatalogText.Fold(name.Trim());

        Field? match = _fields.FirstOrDefault(field =>
            CatalogText.Fold(field.Catalog.Name) == folded || CatalogText.Fold(field.Catalog.Title) == folded);
        // NAME is tried only after no field matched by name or title, so a field really called
        // NAME still wins; it resolves only when the table has a single required field.
        match ??= folded == DesignationName ? Designation() : null;

        if (match is null)
            throw new ToolFailure("invalid_argument",
                $"{_recordName} has no field '{name.Trim()}': leave it out, "
                + "or take the name or the title of a field describe lists",
                _fields.Select(field => $"{field.Catalog.Name} ({field.Catalog.Title})").ToImmutableArray());

        return match;
    }

    /// <summary>
    /// The field the name of a record is meant by when named as a field: the one required field,
    /// when the table has exactly one; otherwise none.
    /// </summary>
    private Field? Designation()
    {
        ImmutableArray<Field> required = _fields.Where(field => field.Catalog.Required).ToImmutableArray();
        // With none or several required fields, NAME names no single field and falls through to
        // the unknown-field failure.
        return required.Length == 1 ? required[0] : null;
    }

    /// <summary>A field of a record, bound to its catalog field and its kind.</summary>
    /// <param name="Catalog">The field in its catalog.</param>
    /// <param name="Kind">How the field is read and written.</param>
    internal sealed record Field(ICatalogField Catalog, FieldKind Kind)
    {
        /// <summary>How the field is shown, holding a value.</summary>
        /// <param name="value">The value to show.</param>
        /// <param name="values">The values the field may take, to list; empty to list none.</param>
        public FieldView View(object? value, ImmutableArray<string> values) =>
            new(Catalog.Name, Catalog.Title, Kind.Name, values, Kind.Write(value), Catalog.Required);
    }
}

/// <summary>
/// The values read for the fields of a record, together with the designation its required fields
/// make up.
/// </summary>
public sealed class RecordValues
{
    private readonly ImmutableArray<FieldValue> _values;
    private readonly ImmutableArray<FieldValue> _required;

    internal RecordValues(ImmutableArray<FieldValue> values)
    {
        _values = values;
        _required = values.Where(value => value.Field.Catalog.Required).ToImmutableArray();
        // The required values joined by spaces, in field order; two required fields holding "A"
        // and "B" give "A B", and no required fields give an empty string.
        Designation = string.Join(" ", _required.Select(value => value.Text));
    }

    /// <summary>The designation the record answers to: the required fields' values, joined.</summary>
    public string Designation { get; }

    /// <summary>Writes the fields' values to a record.</summary>
    public void WriteTo(IDbObject record)
    {
        Guard.ThrowIf.Argument.IsNull(record);
        foreach (FieldValue value in _values)
            value.WriteTo(record);
    }

    /// <summary>Whether every required field of a record holds what these values hold for it.</summary>
    /// <param name="record">The record.</param>
    public bool IsHeldBy(IDbObject record)
    {
        Guard.ThrowIf.Argument.IsNull(record);
        // With no required fields, no record is held, so a table without required fields never
        // reports a twin.
        return !_required.IsEmpty && _required.All(value => value.IsIn(record));
    }

    /// <summary>The record whose required fields hold what these values hold, the given id skipped.</summary>
    /// <param name="source">The base to search.</param>
    /// <param name="table">The table to search.</param>
    /// <param name="self">The id of the record itself, which is not its own twin.</param>
    public ICatalogEntry? TwinIn(ICatalogBase source, ICatalogTable table, int? self = null)
    {
        Guard.ThrowIf.Argument.IsNull(source);
        Guard.ThrowIf.Argument.IsNull(table);

        // An empty designation means no required values to match on, so the search is skipped.
        return Designation.Length == 0
            ? null
            : source.Search(table, CatalogQuery.Any).FirstOrDefault(entry =>
                entry.Id != self && IsHeldBy(entry.Record));
    }

    /// <summary>The value given for a field, null when none was.</summary>
    /// <param name="field">The field.</param>
    internal FieldValue? ValueOf(RecordFields.Field field)
    {
        Guard.ThrowIf.Argument.IsNull(field);
        // Fields are matched by catalog name, not by record identity.
        return _values.Where(value => value.Field.Catalog.Name == field.Catalog.Name)
            .Select(value => (FieldValue?)value)
            .FirstOrDefault();
    }
}
