/*
 * Clears the segment's RecreateCanal flag on construction and sets it to true in
 * FreeManagedResources, whatever its earlier value, so the flag stays off while the cookie is
 * alive.
 */
using JetBrains.Annotations;
using Prisarix.Scaffolding;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace;

public sealed class RecreateCanalCookie : Disposable
{
    #region Constructors (1)
    public RecreateCanalCookie(ScsVerticalStructSegment segment)
    {
        _ = Guard.ThrowIf.Argument.IsNull(segment);

        _segment = segment;
        _segment.RecreateCanal = false;
    }
    #endregion Constructors
    #region Protected Methods (1)

    protected override void FreeManagedResources()
    {
        _segment.RecreateCanal = true;
    }
    #endregion Protected Methods
    #region Fields (1)

    private readonly ScsVerticalStructSegment _segment;

    #endregion Fields
}
