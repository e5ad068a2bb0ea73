/*
 * Defines the catalog kinds as string constants and gathers them in All, so callers can compare or
 * list kinds without repeating literals.
 */
namespace Prisarix.ASU.Bridge.Contract.Tools;

using System.Collections.Immutable;

/// <summary>
/// Виды позиций каталога. Изделия отделены от материалов и комплектных
/// единиц.
/// </summary>
public static class CatalogKinds
{
    public const string Complex      = "complex";
    public const string Sensor       = "sensor";
    public const string Actuator     = "actuator";
    public const string Switching    = "switching";
    public const string Controller   = "controller";
    public const string Module       = "module";
    /// <summary>
    /// This is the only value that contains a space.
    /// </summary>
    public const string PowerSupply  = "power supply";
    public const string Connection   = "connection";
    public const string Cable        = "cable";
    public const string Material     = "material";

    /// <summary>
    /// Holds each of the ten constants once, in declared order. A new kind must also be added here,
    /// or anything that enumerates All will miss it.
    /// </summary>
    public static ImmutableArray<string> All { get; } = ImmutableArray.Create(
        Complex, Sensor, Actuator, Switching, Controller, Module, PowerSupply,
        Connection, Cable, Material);
}
