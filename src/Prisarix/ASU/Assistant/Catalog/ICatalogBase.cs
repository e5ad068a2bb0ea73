/*
 * Describes a named, titled database that searches a table's entries or finds one by id, or null.
 */
using System.Collections.Generic;

namespace Prisarix.ASU.Assistant.Catalog;

public interface ICatalogBase
{
    string Name { get; }

    string Title { get; }

    IEnumerable<ICatalogEntry> Search(CatalogTable table, CatalogQuery query);

    ICatalogEntry? Find(CatalogTable table, int id);
}
