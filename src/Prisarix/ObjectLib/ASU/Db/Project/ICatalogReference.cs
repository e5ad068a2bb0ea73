using Prisarix.Data;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// A project row that refers to a record of a catalog table: the table's name and the record's id are stored, the
/// record itself is found again when the row is read.
/// </summary>
public interface ICatalogReference
{
    /// <summary>
    /// The name of the catalog table; empty when the row refers to no record.
    /// </summary>
    string CatalogTable { get; set; }

    /// <summary>
    /// The id of the record in <see cref="CatalogTable"/>; 0 when the row refers to no record.
    /// </summary>
    int CatalogId { get; set; }

    /// <summary>
    /// The record found by <see cref="CatalogTable"/> and <see cref="CatalogId"/>, or null.
    /// </summary>
    IDbObject? CatalogObject { get; set; }
}
