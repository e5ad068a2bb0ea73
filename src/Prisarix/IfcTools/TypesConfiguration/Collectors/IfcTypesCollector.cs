/*
 * Lists the types of the Xbim schema assembly for the requested IFC version, searching only
 * assemblies already loaded in the current AppDomain. If that assembly isn't loaded yet, the
 * result is empty.
 */
namespace Prisarix.IfcTools.TypesConfiguration.Collectors
{
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.CAE.Project.Ifc;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Utils;
    [Component]
    internal sealed class IfcTypesCollector
{
    /// <summary>
    /// Возвращает снимок всех типов, загруженных в текущий домен и принадлежащих сборке выбранной версии схемы Xbim.
    /// Конкретная версия определяется указанным перечислением IfcSupportVersions.
    /// </summary>
    public ConstantList<Type> Collect(IfcSupportVersions version)
    {
        var assemblyName = IfcXbimSchema.GetAssemblyName(version);
        var ifcTypes = ConstantList.CreateBuilder<Type>();
        foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            // The comparison is ordinal and case-sensitive on the simple assembly name only,
            // ignoring version and culture. If several loaded assemblies share that name, the
            // types of each are added.
            if (!string.Equals(assembly.GetName().Name, assemblyName, StringComparison.Ordinal))
            {
                continue;
            }

            foreach (var type in GetLoadableTypes(assembly))
            {
                ifcTypes.Add(type);
            }
        }

        return ifcTypes.MoveToConstant();
    }
    private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
    {
        try
        {
            return assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException e)
        {
            // When some types fail to load, the exception's Types array has nulls in their places.
            // Those are dropped and the types that did load are returned.
            return Enumerable.Where(e.Types, type => type is not null);
        }
    }
}
}
