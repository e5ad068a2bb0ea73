using System.Collections.Immutable;

namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

/// <summary>
/// The symbols (UGO) that a plan sign of a given type can be drawn with, and the choice among them.
/// </summary>
public interface IPlanSigns
{
    /// <summary>
    /// Names of the symbols for the sign type.
    /// </summary>
    ImmutableArray<string> Names(int signType);

    /// <summary>
    /// The symbol to draw the sign type with.
    /// </summary>
    string Choose(int signType);

    /// <summary>
    /// Lets the user pick a symbol for the sign type; null when cancelled.
    /// </summary>
    string? Pick(int signType);
}
