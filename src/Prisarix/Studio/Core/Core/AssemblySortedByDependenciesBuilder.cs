/*
 * Builds an ordering of the Prisarix assemblies: each is wrapped in an AssemblyItem, its
 * references whose names start with "Prisarix." are linked as Dependencies to the matching wrapped
 * assemblies, and the list is handed to TopologicalSort over those links. AssemblyItem is only the
 * graph node that pairs an assembly with its outgoing edges.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.Studio.Core.Core;

/// <summary>
/// Построитель отсортированных с учетом зависимостей между сборками Prisarix.
/// </summary>
public sealed class AssemblySortedByDependenciesBuilder
{
    /// <summary>
    /// Возвращает отсортированный с учетом зависимостей список сборок Prisarix.
    /// </summary>
    public static IEnumerable<Assembly> GetSortedByDependenciesAssemblies()
    {
        // Sorting by FullName first fixes the input order, whatever order the provider returns.
        List<AssemblyItem> items =
            PrisarixTypesProvider
                .GetPrisarixAssemblies()
                .OrderBy(a => a.FullName)
                .Select(a => new AssemblyItem(a))
                .ToList();

        foreach (AssemblyItem item in items)
        {
            // Only references whose name starts with "Prisarix." count; a null name is skipped.
            IEnumerable<AssemblyName> prisarixReferences =
                item
                    .Assembly
                    .GetReferencedAssemblies()
                    .Where(name => name.Name?.StartsWith("Prisarix.") ?? false);

            foreach (AssemblyName prisarixReference in prisarixReferences)
            {
                string referenceFullName = prisarixReference.FullName;
                // A reference links only when its full name, version and key included, equals a
                // loaded assembly's FullName, so a reference to any other version adds no edge.
                // SingleOrDefault throws if two loaded assemblies share one full name.
                AssemblyItem referenceItem = items.SingleOrDefault(i => i.Assembly.FullName == referenceFullName);
                if (referenceItem != null)
                {
                    item.Dependencies.Add(referenceItem);
                }
            }
        }

        return items.TopologicalSort(i => i.Dependencies, throwOnCycle: false).Select(item => item.Assembly);
    }

    private sealed class AssemblyItem
    {
        public AssemblyItem(Assembly assembly)
        {
            Guard.ThrowIf.Argument.IsNull(assembly, nameof(assembly));

            Assembly = assembly;
            Dependencies = new List<AssemblyItem>();
        }

        public Assembly Assembly { get; }
        public IList<AssemblyItem> Dependencies { get; }
    }
}
