/*
 * Defines the three scheme kind strings as constants and collects them into one shared immutable
 * array.
 */
using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>Виды схем.</summary>
public static class SchemeKinds
{
    public const string Division = "division";
    public const string Structural = "structural";
    public const string Automation = "automation";

    /// <summary>
    /// Built once when the type initializes, in the order Division, Structural, Automation.
    /// </summary>
    public static ImmutableArray<string> All { get; } = ImmutableArray.Create(Division, Structural, Automation);
}
