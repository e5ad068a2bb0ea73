/*
 * Name and version of the running product, which license terms are validated against.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.Platform.Licensing.Terms;

public sealed class ProductInfo(string productName, Version version)
{
    [NotNull]
    public string ProductName { get; } = productName;

    [NotNull]
    public Version Version { get; } = version;
}
