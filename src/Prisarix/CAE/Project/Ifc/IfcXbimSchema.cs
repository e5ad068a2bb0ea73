/*
 * Identifies which supported XBIM IFC schema a CLR type belongs to, and whether the type derives
 * from that schema's kernel base types. The simple name of the type's assembly is matched against
 * the version table. The kernel namespace for that version then gives the names of IfcProduct,
 * IfcTypeProduct and IfcTypeObject, which are looked up inside the same assembly and cached per
 * assembly. A type from any other assembly makes every check return false.
 */
using Prisarix.Extensions;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Prisarix.CAE.Project.Ifc;
/// <summary>
/// Архитектура IFC выбирает Assembly модели; проверки на IfcProduct / IfcTypeProduct / IfcTypeObject резолвятся по имени версии.
/// </summary>
public static class IfcXbimSchema
{
    private const string Ifc4AssemblyName = "Xbim.Ifc4";
    private const string Ifc2X3AssemblyName = "Xbim.Ifc2x3";
    private const string Ifc4KernelNamespace = "Xbim.Ifc4.Kernel";
    private const string Ifc2X3KernelNamespace = "Xbim.Ifc2x3.Kernel";
    private const string IfcProductTypeName = "IfcProduct";
    private const string IfcTypeProductTypeName = "IfcTypeProduct";
    private const string IfcTypeObjectTypeName = "IfcTypeObject";

    /// <summary>
    /// Pairs an assembly simple name with the namespace that holds its kernel types.
    /// </summary>
    private sealed record VersionMeta(string AssemblyName, string KernelNamespace);

    /// <summary>
    /// A member is null when the assembly has no type of that name, which is why every check tests
    /// for null first.
    /// </summary>
    private sealed record SchemaBaseTypes(Type IfcProduct, Type IfcTypeProduct, Type IfcTypeObject);

    private static readonly IReadOnlyDictionary<IfcSupportVersions, VersionMeta> VersionMetas =
        new Dictionary<IfcSupportVersions, VersionMeta>
        {
            [IfcSupportVersions.Ifc4] = new(Ifc4AssemblyName, Ifc4KernelNamespace),
            [IfcSupportVersions.Ifc2X3] = new(Ifc2X3AssemblyName, Ifc2X3KernelNamespace),
        };

    /// <summary>
    /// Filled lazily by GetBaseTypes; only assemblies recognised by TryGetVersion get an entry.
    /// </summary>
    private static readonly Dictionary<Assembly, SchemaBaseTypes> BaseTypesCache = new();

    /// <summary>
    /// Имя сборки XBIM для версии схемы: <c>Xbim.Ifc4</c> или <c>Xbim.Ifc2x3</c>.
    /// </summary>
    public static string GetAssemblyName(IfcSupportVersions version)
    {
        if (!VersionMetas.TryGetValue(version, out var meta))
        {
            // Raised for any enum value that is not in the version table.
            throw new ArgumentOutOfRangeException(nameof(version), version, null);
        }

        return meta.AssemblyName;
    }

    public static bool TryGetVersion(Type type, out IfcSupportVersions version)
    {
        Guard.ThrowIf.Argument.IsNull(type);
        return TryGetVersion(type.Assembly, out version);
    }

    public static bool TryGetVersion(Assembly assembly, out IfcSupportVersions version)
    {
        Guard.ThrowIf.Argument.IsNull(assembly);
        var name = assembly.GetName().Name;
        foreach (var pair in VersionMetas)
        {
            // Ordinal, case-sensitive comparison against the simple name, so "xbim.ifc4" would not
            // match.
            if (string.Equals(pair.Value.AssemblyName, name, StringComparison.Ordinal))
            {
                version = pair.Key;
                return true;
            }
        }

        // On failure, version is still set to Ifc4, so callers must check the return value before
        // using it.
        version = IfcSupportVersions.Ifc4;
        return false;
    }

    public static bool IsIfcProduct(Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type);
        var baseTypes = GetBaseTypes(type.Assembly);
        // IsAssignableFrom is also true for the base type itself, so IfcProduct counts as an
        // IfcProduct.
        return baseTypes is not null
               && baseTypes.IfcProduct is not null
               && baseTypes.IfcProduct.IsAssignableFrom(type);
    }

    public static bool IsIfcTypeProduct(Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type);
        var baseTypes = GetBaseTypes(type.Assembly);
        return baseTypes is not null
               && baseTypes.IfcTypeProduct is not null
               && baseTypes.IfcTypeProduct.IsAssignableFrom(type);
    }

    public static bool IsIfcTypeEntity(Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type);
        var baseTypes = GetBaseTypes(type.Assembly);
        if (baseTypes is null)
        {
            return false;
        }

        // Returns true for types assignable to either IfcTypeProduct or IfcTypeObject.
        if (baseTypes.IfcTypeProduct != null && baseTypes.IfcTypeProduct.IsAssignableFrom(type))
        {
            return true;
        }

        return baseTypes.IfcTypeObject != null && baseTypes.IfcTypeObject.IsAssignableFrom(type);
    }

    private static SchemaBaseTypes? GetBaseTypes(Assembly assembly) =>
        TryGetVersion(assembly, out var version)
            ? BaseTypesCache.GetOrAdd(assembly, asm => ResolveBaseTypes(asm, version))
            : null;

    private static SchemaBaseTypes ResolveBaseTypes(Assembly assembly, IfcSupportVersions version)
    {
        // For Ifc2X3 this builds names such as Xbim.Ifc2x3.Kernel.IfcProduct. Assembly.GetType
        // returns null for a name it cannot find instead of throwing.
        var ns = VersionMetas[version].KernelNamespace;
        return new SchemaBaseTypes(
            assembly.GetType($"{ns}.{IfcProductTypeName}"),
            assembly.GetType($"{ns}.{IfcTypeProductTypeName}"),
            assembly.GetType($"{ns}.{IfcTypeObjectTypeName}")
        );
    }
}
