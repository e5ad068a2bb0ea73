/*
 * Produces the snapshot of Prisarix types that the other collectors filter. It reads every
 * loadable type from each assembly that PrisarixTypesProvider reports.
 */
namespace Prisarix.IfcTools.TypesConfiguration.Collectors
{
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Utils;
    [Component]
    internal sealed class PrisarixTypesSnapshotCollector
{
    /// <summary>
    /// Returns a snapshot of all loadable types of the known Prisarix assemblies.
    /// </summary>
    public ConstantList<Type> Collect()
    {
        var types = ConstantList.CreateBuilder<Type>();
        foreach (var assembly in PrisarixTypesProvider.GetPrisarixAssemblies())
        {
            // Types are appended assembly by assembly, keeping the provider's assembly order.
            types.AddRange(GetLoadableTypes(assembly));
        }

        return types.MoveToConstant();
    }
    private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
    {
        try
        {
            return assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException e)
        {
            // A partial load failure doesn't abort the snapshot: the types that did load are kept
            // and the null slots for failed ones are removed.
            return Enumerable.Where(e.Types, type => type is not null);
        }
    }
}
}
