using Prisarix.Data;
using System;
using System.Collections.Immutable;

namespace Prisarix.ASU.Assistant.Catalog;

public interface ICatalog
{
    ImmutableArray<ICatalogBase> Bases { get; }

    /// <summary>
    /// Fields that a record of the given table can hold.
    /// </summary>
    ImmutableArray<ICatalogField> FieldsOf(CatalogTable table);

    /// <summary>
    /// The callback receives the record so its fields can be set.
    /// </summary>
    IDbObject AddRecord(CatalogTable table, Action<IDbObject> fill);

    bool RemoveRecord(CatalogTable table, IDbObject record);
}
