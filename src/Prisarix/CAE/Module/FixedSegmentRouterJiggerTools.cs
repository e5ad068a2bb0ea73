/*
 * Turns a cursor position from a routing jig into a preview segment of fixed length that runs from
 * a stored anchor toward the cursor. The anchor lives in shared static state on
 * TraceRouterService.PrevPointInfo. A valid last user pick point replaces it; otherwise the first
 * cursor point becomes the anchor.
 */
using System.Diagnostics.Contracts;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils.Point3d;
using Prisarix.CAE.Module.TraceRouter;

namespace Prisarix.CAE.Module;

[Prisarix.Utils.Component]
public sealed class FixedSegmentRouterJiggerTools : IFixedSegmentRouterJiggerTools
{
	private readonly ICwDatabaseInfo _cwDatabaseInfo;

	public FixedSegmentRouterJiggerTools(ICwDatabaseInfo cwDatabaseInfo)
	{
		_cwDatabaseInfo = cwDatabaseInfo;
	}

    public void ConnJigNextInput(Point3d nextPnt, out Point3d[] nextPnts, bool isFinal = false)
    {
        // Z is dropped from both points, so the equality test and the direction are worked out in
        // the XY plane only.
        nextPnt = new Point3d(nextPnt.X, nextPnt.Y, 0);
        if (!TraceRouterService.PrevPointInfo.LastUserPickPoint.IsInvalid)
        {
            TraceRouterService.PrevPointInfo.CustomJigPoint = TraceRouterService.PrevPointInfo.LastUserPickPoint;
        }
        else if (TraceRouterService.PrevPointInfo.CustomJigPoint.IsInvalid)
        { TraceRouterService.PrevPointInfo.CustomJigPoint = nextPnt; }


        Point3d prevPnt = TraceRouterService.PrevPointInfo.CustomJigPoint;
        prevPnt = new Point3d(prevPnt.X, prevPnt.Y, 0);
        // When the cursor is on the anchor there is no direction, so a single point is returned
        // and the anchor is left unchanged.
        if (nextPnt == prevPnt)
        {
            nextPnts = new[] { nextPnt };
        }
        else
        {
            Point3d n = nextPnt - prevPnt;
            n = n.Normalize();
            double cadUnit = _cwDatabaseInfo.GetPaperCadUnit();
            // The unit direction is scaled to the configured size and then divided by the paper
            // unit. For example, size 5 with unit 2 gives a segment 2.5 drawing units long. A unit
            // of zero or less leaves the size unscaled.
            n *= DrawTraceOptions.Instance.FixedSegmentSize;
            if (cadUnit > 0)
            {
                n /= cadUnit;
            }
            nextPnts = new[] { prevPnt, prevPnt + n};
            // The anchor moves to the end of the placed segment only on the final input, so
            // intermediate previews all start from the same point.
            if (isFinal)
            {
                TraceRouterService.PrevPointInfo.CustomJigPoint = prevPnt + n;
            }
        }
    }
}
