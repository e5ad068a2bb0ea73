using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>Canonical installation-area spellings — engineer input is parsed
/// into exactly these three kinds, never invented.</summary>
public static class InstallationKinds
{
    public const string Field   = "field";
    public const string Cabinet = "cabinet";
    public const string Sensing = "sensing";

    /// <summary>
    /// Holds exactly the three constants above, in declaration order; a new kind must be added here
    /// too or it is left out of All.
    /// </summary>
    public static ImmutableArray<string> All { get; } = ImmutableArray.Create(Field,Cabinet,Sensing);
}

/// <summary>A plan point on a level (X, Y).</summary>
public sealed record LevelPoint(double X,double Y);
