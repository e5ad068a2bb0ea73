/*
 * Scans the types from PrisarixTypesProvider once, at construction, and keeps every non-interface
 * type assignable to IDbPropertyCustomControl as a fixed list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.Data.Forms;

[Component]
public sealed class CustomControlCollectorService : ICustomControlCollectorService
{
    public CustomControlCollectorService() =>
        CustomControlTypes = PrisarixTypesProvider.GetTypes()
                                                  .Where(t => typeof(IDbPropertyCustomControl).IsAssignableFrom(t) &&
                                                              !t.IsInterface)
                                                  .ToList();
    /// <summary>
    /// Set only in the constructor; abstract classes pass the filter, since only interfaces are
    /// excluded.
    /// </summary>
    public IReadOnlyCollection<Type> CustomControlTypes { get; }
}
