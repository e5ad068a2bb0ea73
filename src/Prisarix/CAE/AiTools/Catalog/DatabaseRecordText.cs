using System.Collections.Immutable;
using System.Linq;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.Data;
using Prisarix.Utils;

namespace Prisarix.CAE.AiTools.Catalog;

/// <summary>A record's text, from its table's own fields.</summary>
public sealed class DatabaseRecordText
{
    private const string ManufacturerField = "Manufacturer";

    /// <remarks>The naming fields, in the order they are tried.</remarks>
    private static readonly ImmutableArray<string> NamingFields =
        ["SpecDescription", "Description", "FullName"];

    /// <summary>
    /// Holds only the naming fields the table declares, in NamingFields order. Names the table
    /// lacks are dropped, so this may be empty.
    /// </summary>
    readonly ImmutableArray<ICatalogField> _naming;
    readonly ICatalogField? _manufacturer;

    private DatabaseRecordText(ImmutableArray<ICatalogField> naming, ICatalogField? manufacturer)
    {
        _naming = naming;
        _manufacturer = manufacturer;
    }

    public static DatabaseRecordText Of(ICatalog catalog, ICatalogTable table)
    {
        Guard.ThrowIf.Argument.IsNull(catalog, nameof(catalog));
        Guard.ThrowIf.Argument.IsNull(table, nameof(table));

        // Field names are compared exactly, so case must match the table's declared names.
        var fields = catalog.FieldsOf(table);

        return new DatabaseRecordText(
            [.. NamingFields.Select(name => fields.FirstOrDefault(candidate => candidate.Name == name)).OfType<ICatalogField>()],
            fields.FirstOrDefault(candidate => candidate.Name == ManufacturerField));
    }

    /// <summary>
    /// A record's designation: its database name, or empty where it has none.
    /// </summary>
    public static string Designation(IDbObject record)
    {
        Guard.ThrowIf.Argument.IsNull(record, nameof(record));

        // A null database name becomes empty, so Text trims the trailing space and shows only the
        // reference.
        return record.DbName ?? string.Empty;
    }

    /// <summary>
    /// What the record is called in product terms: the first of
    /// SpecDescription, Description and FullName the table declares
    /// and the record fills in.
    /// </summary>
    public string Naming(IDbObject record)
    {
        Guard.ThrowIf.Argument.IsNull(record, nameof(record));

        // The first non-blank string wins. A value that is not a string counts as empty and the
        // next field is tried.
        return _naming.Select(field => field.Read(record) as string)
            .FirstOrDefault(text => !string.IsNullOrWhiteSpace(text));
    }

    /// <summary>
    /// Who made the record: its own Manufacturer field where it has
    /// one, else the database it comes from, unless that is the project's.
    /// </summary>
    public string? Manufacturer(ICatalogBase source, IDbObject record)
    {
        Guard.ThrowIf.Argument.IsNull(source, nameof(source));
        Guard.ThrowIf.Argument.IsNull(record, nameof(record));

        // A blank Manufacturer value falls through to the database, just as a missing field does.
        if (_manufacturer?.Read(record) is string maker && !string.IsNullOrWhiteSpace(maker))
            return maker;

        // Records from the database named "project" (exact case) get no manufacturer. Any other
        // database gives its title.
        return source.Name == "project" ? null : source.Title;
    }
}
