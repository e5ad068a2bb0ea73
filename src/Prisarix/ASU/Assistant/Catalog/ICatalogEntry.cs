/*
 * Pairs an entry's id with its record; BringToProject returns an IDbObject.
 */
using Prisarix.Data;

namespace Prisarix.ASU.Assistant.Catalog;

public interface ICatalogEntry
{
    int Id { get; }

    IDbObject Record { get; }

    IDbObject BringToProject();
}
