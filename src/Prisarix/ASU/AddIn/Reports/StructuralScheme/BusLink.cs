namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

using System.Collections.Immutable;

/// <summary>
/// The bus line hanging on a controller's slot, together with the
/// devices threaded on it.
/// </summary>
public readonly record struct BusLink(string Port, ImmutableArray<BusDevice> Devices)
{
    /// <summary>
    /// The cable the bus runs from.
    /// </summary>
    public string Cable { get; init; } = string.Empty;
}
