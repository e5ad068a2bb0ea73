using Prisarix.Data;
using System;
using System.Collections.Immutable;

namespace Prisarix.ASU.Assistant.Catalog;

public interface ICatalog
{
    ImmutableArray<ICatalogBase> Bases { get; }

    /// <summary>
    /// The project's own database, the one the tools change.
    /// </summary>
    ICatalogBase Project { get; }

    /// <summary>
    /// Fields that a record of the given table can hold.
    /// </summary>
    ImmutableArray<ICatalogField> FieldsOf(CatalogTable table);

    /// <summary>
    /// The callback receives the record so its fields can be set.
    /// </summary>
    IDbObject AddRecord(CatalogTable table, Action<IDbObject> fill);

    bool RemoveRecord(CatalogTable table, IDbObject record);

    /// <summary>
    /// Changes the record <paramref name="id"/> of the table in the project's database by <paramref name="change"/>
    /// and saves it.
    /// </summary>
    void EditRecord(CatalogTable table, int id, Action<IDbObject> change);
}
