/*
 * Loads and saves filters, edits them per type id, and lists them.
 */
using System.Collections.Generic;
using Prisarix.Data;

namespace Prisarix.Acad;

public interface IDbUgoFilterService
{
    void Load();

    void EditFilter(int typeId);

    void Save();

    List<DbUgoFilter> GetFilters(int typeId);
}
