using System.Linq;
using Prisarix.Data;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Reading and writing the catalog reference of a project row.
/// </summary>
public static class CatalogReferences
{
    /// <summary>
    /// Whether the row names a catalog record (a table and an id), found or not.
    /// </summary>
    public static bool RefersToCatalog(this ICatalogReference reference)
    {
        Guard.ThrowIf.Argument.IsNull(reference);
        return !string.IsNullOrEmpty(reference.CatalogTable) && reference.CatalogId != 0;
    }

    /// <summary>
    /// Whether the row names a catalog record that is not found.
    /// </summary>
    public static bool IsLost(ICatalogReference reference)
    {
        Guard.ThrowIf.Argument.IsNull(reference);
        return reference.RefersToCatalog() && reference.CatalogObject is null;
    }

    /// <summary>
    /// The record the row names, looked up in <paramref name="tables"/>; null when the row names none or the record
    /// is not there.
    /// </summary>
    public static IDbObject? Find(IDataTypedSourceCollection tables, ICatalogReference reference)
    {
        Guard.ThrowIf.Argument.IsNull(tables);
        Guard.ThrowIf.Argument.IsNull(reference);
        if (!reference.RefersToCatalog())
            return null;

        IDataTypedSource? table = tables.FirstOrDefault(source => source.DataType?.Name == reference.CatalogTable);
        if (table is null)
            return null;

        IDataObject? record = table.DataObjects.FirstOrDefault(dataObject => dataObject.Id == reference.CatalogId);
        return record?.Object as IDbObject;
    }

    /// <summary>
    /// Writes the table and the id of the row's <see cref="ICatalogReference.CatalogObject"/> into the row. A row
    /// with no object keeps what it names.
    /// </summary>
    public static void Remember(IDataTypedSourceCollection tables, ICatalogReference reference)
    {
        Guard.ThrowIf.Argument.IsNull(tables);
        Guard.ThrowIf.Argument.IsNull(reference);
        if (reference.CatalogObject is not { } record)
            return;

        reference.CatalogTable = tables[record.GetType()].DataType.Name;
        reference.CatalogId = record.DbId;
    }
}
