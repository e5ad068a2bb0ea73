/*
 * Collects the namespaces needed by the given types and turns them into using directives ordered
 * by OrderBy, leaving out the namespaces listed in ImplicitNamespaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Cds.Core.Tools.Generators;

public sealed class UsingsGenerator
{
    private static readonly HashSet<string> ImplicitNamespaces =
    [
        "System",
        "System.Collections.Generic",
        "System.IO",
        "System.Linq",
        "System.Net.Http",
        "System.Threading",
        "System.Threading.Tasks",
    ];
    
    private readonly HashSet<string> _namespaces = [];
    
    private IEnumerable<string> GetLines()
    {
        return _namespaces
            .Where(ns => !ImplicitNamespaces.Contains(ns))
            .OrderBy(ns => ns)
            .Select(ns => $"using {ns};");
    }

    public string GetUsings()
    {
        return string.Join(Environment.NewLine, GetLines());
    }

    public void AddType(Type type)
    {
        // Array types are unwrapped to their element type, so int[][] records System; generic
        // parameters contribute nothing.
        while (true)
        {
            if (type.IsGenericParameter)
            {
                return;
            }

            if (!type.IsArray) break;
            type = type.GetElementType() ?? throw new Exception($"Array type {type.FullName} has no element type");
        }

        // Generic arguments are recorded recursively, so Dictionary<string, List<Uri>> adds
        // System.Collections.Generic and System.
        if (type.IsGenericType)
        {
            foreach (Type genericArgument in type.GetGenericArguments())
            {
                AddType(genericArgument);
            }
        }

        // A type without a namespace is skipped when nested and rejected otherwise.
        if (string.IsNullOrEmpty(type.Namespace))
        {
            if (type.IsNested) return;
            throw new Exception($"Type {type.FullName} has empty namespace!");
        }

        _namespaces.Add(type.Namespace);
    }

    public void AddType<T>()
    {
        AddType(typeof(T));
    }

    public void AddNamespace(string ns)
    {
        // Blank names are ignored, and the set drops duplicates.
        if (!string.IsNullOrWhiteSpace(ns)) _namespaces.Add(ns);
    }
}
