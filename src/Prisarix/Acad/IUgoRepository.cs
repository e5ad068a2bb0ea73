using System.Collections.Generic;
using Prisarix.Data;

namespace Prisarix.Acad;

/// <summary>
/// Access to ugo information storage.
/// </summary>
internal interface IUgoRepository
{
    /// <summary>
    /// Catalog roots and recently used symbols; Reload refreshes them.
    /// </summary>
    List<CatalogItem> Roots { get; }
    UgoList LastUsedUgoList { get; }

    void Reload();
    void RegenTree();
}
