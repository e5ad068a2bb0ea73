using System;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.Data;
using Prisarix.Utils;

namespace Prisarix.CAE.AiTools.Catalog;

/// <summary>A table of the databases, with the record type behind it.</summary>
public sealed record DatabaseTable(string Name, Type Type, string Title, string Category)
    : ICatalogTable
{
    /// <summary>The fields of the records in this table.</summary>
    public RecordFields Fields(ICatalog catalog)
    {
        // Fields are read through the catalog passed in. The label names this table in any message
        // RecordFields produces.
        Guard.ThrowIf.Argument.IsNull(catalog, nameof(catalog));

        return RecordFields.Of(catalog, this, $"The table {Name}");
    }
}
