/*
 * Value type pairing a bus address and title, with an empty-default cable.
 */
namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

public readonly record struct BusDevice(string Address, string Title)
{
    public string Cable { get; init; } = string.Empty;
}
