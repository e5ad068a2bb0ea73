using System;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
///     Vertical point where the body sits.
///     Middle is the default, because an unset field holds zero.
/// </summary>
public enum BodyAnchor
{
    /// <summary>
    ///     Centred on the level's height.
    /// </summary>
    Middle,

    /// <summary>
    ///     Resting on the level's height.
    /// </summary>
    Bottom,

    /// <summary>
    ///     A cabinet whose scene outline is unrolled as a half-round: it stands on the level's
    ///     height as a resting body does.
    /// </summary>
    CabinetHalfRound
}

/// <summary>
///     Vertical placement of a body.
/// </summary>
public static class BodyAnchorExtensions
{
    /// <summary>
    ///     The height at which a slab spanning between the two floors sits.
    /// </summary>
    /// <param name="anchor">Vertical anchor.</param>
    /// <param name="bottom">Bottom surface of the thickness.</param>
    /// <param name="top">Top surface of the thickness.</param>
    /// <returns>The midpoint or bottom surface.</returns>
    public static double HeightBetween(this BodyAnchor anchor, double bottom, double top)
    {
        // Example: bottom 3 and top 3.4 give 3.2 for Middle and 3 for Bottom. An undefined enum
        // value throws.
        return anchor switch
        {
            BodyAnchor.Middle => (bottom + top) / 2,
            BodyAnchor.Bottom or BodyAnchor.CabinetHalfRound => bottom,
            _ => throw new ArgumentOutOfRangeException(nameof(anchor), anchor, null)
        };
    }
}
