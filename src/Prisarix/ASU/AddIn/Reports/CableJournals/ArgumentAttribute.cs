using System;

namespace Prisarix.ASU.AddIn.Reports.CableJournals;

/// <summary>
/// Names the type under which a constructor parameter is resolved from the container.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public sealed class ArgumentAttribute : Attribute
{
    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    /// <param name="type">The type the parameter is resolved as.</param>
    public ArgumentAttribute(Type type)
    {
        Type = type;
    }

    /// <summary>The type the parameter is resolved as.</summary>
    public Type Type { get; }
}
