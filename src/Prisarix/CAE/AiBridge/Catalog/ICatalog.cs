using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.Data;

namespace Prisarix.CAE.AiBridge.Catalog;

/// <summary>Access to the databases of the catalog dictionary.</summary>
public interface ICatalog
{
    /// <summary>Gets the bases of the database.</summary>
    ImmutableArray<ICatalogBase> Bases { get; }

    /// <summary>Gets the project base.</summary>
    ICatalogBase Project { get; }

    /// <summary>Gets the fields of a record of a table, in their order of definition.</summary>
    /// <param name="table">The table.</param>
    ImmutableArray<ICatalogField> FieldsOf(ICatalogTable table);

    /// <summary>
    /// Adds a record to a table held by the project base.
    /// </summary>
    /// <param name="table">The table a record belongs to.</param>
    /// <param name="fill">Fills each field of the record before it is added.</param>
    IDbObject AddRecord(ICatalogTable table, Action<IDbObject> fill);

    /// <summary>Removes a record a table holds in the project base.</summary>
    /// <param name="table">The table a record belongs to.</param>
    /// <param name="record">The record.</param>
    /// <returns>Whether the record has been removed.</returns>
    bool RemoveRecord(ICatalogTable table, IDbObject record);

    /// <summary>
    /// Changes a record a table holds.
    /// </summary>
    /// <param name="table">The table the record belongs to.</param>
    /// <param name="id">The id of the record.</param>
    /// <param name="change">Changes the record.</param>
    void EditRecord(ICatalogTable table, int id, Action<IDbObject> change);
}

/// <summary>A database of the catalog dictionary.</summary>
public interface ICatalogBase
{
    /// <summary>Gets the name of the database.</summary>
    string Name { get; }

    /// <summary>Gets the title of the database.</summary>
    string Title { get; }

    /// <summary>Finds the records of a table that match a query.</summary>
    /// <param name="table">The table.</param>
    /// <param name="query">The search criteria.</param>
    IEnumerable<ICatalogEntry> Search(ICatalogTable table, CatalogQuery query);

    /// <summary>Finds a record of a table by its id.</summary>
    /// <param name="table">The table.</param>
    /// <param name="id">The id of the record.</param>
    ICatalogEntry? Find(ICatalogTable table, int id);
}

/// <summary>A record of a table of a database.</summary>
public interface ICatalogEntry
{
    /// <summary>Gets the id of the record.</summary>
    int Id { get; }

    /// <summary>Gets the record.</summary>
    IDbObject Record { get; }

    /// <summary>Brings the record into the project base.</summary>
    /// <returns>The record as the project base holds it.</returns>
    IDbObject BringToProject();
}

/// <summary>A field of a record of a table.</summary>
public interface ICatalogField
{
    /// <summary>Gets the name of the field.</summary>
    string Name { get; }

    /// <summary>Gets the title of the field.</summary>
    string Title { get; }

    /// <summary>Gets the type of the field's value.</summary>
    Type Type { get; }

    /// <summary>Gets the value the field holds in a new record unless given one of its own.</summary>
    object Default { get; }

    /// <summary>Gets whether a record must hold a value in the field at all times.</summary>
    bool Required { get; }

    /// <summary>Gets the value of a record in the field.</summary>
    /// <param name="record">The record.</param>
    object Read(IDbObject record);

    /// <summary>Sets the value of a record in the field.</summary>
    /// <param name="record">The record.</param>
    /// <param name="value">The value.</param>
    void Write(IDbObject record, object value);
}

/// <summary>A table of a database of the catalog dictionary.</summary>
public interface ICatalogTable
{
    /// <summary>Gets the name of the table.</summary>
    string Name { get; }

    /// <summary>Gets the type of a record of the table.</summary>
    Type Type { get; }
}
