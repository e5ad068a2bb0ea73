using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;

namespace Prisarix.CAE.AiTools.Catalog;

/// <summary>
/// The database tables an AI agent may name in its <c>name</c> arguments: the
/// visible, not obsolete table classes of the project's data sources, in their
/// order.
/// </summary>
public static class DatabaseTables
{
    #region Fields

    /// <summary>
    /// Caps the hints a not_found failure carries.
    /// </summary>
    private const int MaxHints = 20;

    #endregion

    #region Methods

    /// <summary>
    /// The database tables of the project, in their data sources' order.
    /// </summary>
    public static ImmutableArray<DatabaseTable> Of (IDataSource project)
    {
        Guard.ThrowIf.Argument.IsNull(project);

        var builder = ImmutableArray.CreateBuilder<DatabaseTable>();

        foreach (var source in project.DataTypedSources)
        {
            var dataType = source.DataType;

            // Hidden or obsolete data types are left out, so Named cannot reach them either.
            if (dataType is not { IsVisible: true, IsObsolete: false })
                continue;

            var type = dataType.Type;

            // Only types that implement IDbObject count as tables; a data type with no type is
            // skipped.
            if (type is null || !typeof(IDbObject).IsAssignableFrom(type))
                continue;

            // A missing title falls back to the name and a missing category to an empty string, so
            // neither is ever null.
            builder.Add(new DatabaseTable(dataType.Name, type, dataType.Text ?? dataType.Name, dataType.Category ?? string.Empty));
        }

        return builder.ToImmutable();
    }

    /// <summary>
    /// The database table the name points to, by its name or by its title.
    /// </summary>
    /// <exception cref="ToolFailure">
    /// Thrown with <c>not_found</c> or <c>ambiguous</c> when no single table
    /// matches.
    /// </exception>
    public static DatabaseTable Named (IDataSource project, string name)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        Guard.ThrowIf.Argument.IsNull(name);

        var all = Of(project);
        var folded = CatalogText.Fold(name.Trim());

        // An exact name match wins before titles are looked at, so a table whose title equals
        // another table's name never makes that name ambiguous; the first match in data source
        // order is taken.
        var byName = all.FirstOrDefault(table => CatalogText.Fold(table.Name) == folded);

        if (byName is not null)
            return byName;

        // Titles, unlike names, may repeat, so every match is collected: one is returned, none or
        // several throw.
        var byTitle = all.Where(table => CatalogText.Fold(table.Title) == folded).ToImmutableArray();

        switch (byTitle.Length)
        {
            case 1:
                return byTitle[0];

            case 0:
                throw new ToolFailure(
                    "not_found",
                    $"The project's database has no table '{name.Trim()}': take the name list_tables gives",
                    HintsFor(all, name));

            default:
                throw new ToolFailure(
                    "ambiguous",
                    $"Several tables of the project's database are titled '{name.Trim()}': take the name list_tables gives",
                    byTitle.Select(table => $"{table.Name} ({table.Title})").ToImmutableArray());
        }
    }

    /// <summary>
    /// The tables whose name or title takes part of what has been asked,
    /// limited to the first few.
    /// </summary>
    private static ImmutableArray<string> HintsFor (ImmutableArray<DatabaseTable> tables, string name)
    {
        var words = CatalogText.Words(name);

        // Each word is matched against the folded name and title joined by a space, so a word
        // found in either one counts.
        return tables
            .Where(table => words.Any(word => CatalogText.Fold(table.Name + " " + table.Title).Contains(word, StringComparison.Ordinal)))
            .Take(MaxHints)
            .Select(table => $"{table.Name} ({table.Title})")
            .ToImmutableArray();
    }

    #endregion
}
