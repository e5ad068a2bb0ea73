/*
 * Decides once, at construction, whether the running build is a demonstration build. It matches
 * the product name in the executing assembly's file version resource against a fixed list,
 * ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Prisarix.Common.Guard;
using Prisarix.Utils;

namespace Prisarix.Platform.Licensing.DemonstrationCheck;

[Component]
public sealed class DemonstrationChecker : IDemonstrationChecker
{
    public bool IsForDemonstration { get; }

    private readonly IReadOnlyList<string> _productsForDemo = ["evviVel Electric", "Graphia Electric", "evviVel SCS", "evviVel Security"];

    public DemonstrationChecker()
    {
        var assemblyPath = Assembly.GetExecutingAssembly().Location;
        Guard.ThrowIf.Variable.IsNull(assemblyPath, nameof(assemblyPath));
        var versionInfo = FileVersionInfo.GetVersionInfo(assemblyPath);

        // The property starts as false, and a null ProductName matches no entry.
        IsForDemonstration |= _productsForDemo.Any(p => p.Equals(versionInfo.ProductName, StringComparison.OrdinalIgnoreCase));
    }
}
