/*
 * Represents one thread of a slope trace, positioned by horizontal and vertical offsets from its
 * parent trace and carrying a table of gaps. Heights come from the parent's first and last point
 * heights plus the vertical offset, with other control points interpolated by path length along
 * the parent AcadTrace. Gaps are keyed by an endpoint pair matched in either direction and hold a
 * size per end; the gap methods call Modify only when the list or a size changes. ParentObject
 * must be an ISlopeTrace, or the height and segment members throw NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Extensions;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.SlopeTraceKit;

public abstract class TraceThread : AcadData, IBuildingModelObjectProvider, ISegmentThread
{
    public abstract List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context);

    public const int Version = 3;

    [UgoProperty(PrpType = PropertyType.Table, ItemType = typeof(SectionTraceGap))]
    public List<SectionTraceGap> GapSegments { get; set; } = [];

    protected TraceThread(IAcadNet net) : base(net) { }




    [UgoProperty]
    public string? ThreadId { get; set; }

    [UgoProperty]
    public double Offset2D { get; set; }

    private double _offset3dHorizontal;

    [UgoProperty]
    public double Offset3DHorizontal
    {
        get => _offset3dHorizontal;
        set
        {
            _offset3dHorizontal = value;
            TreeTextChanged();
        }
    }

    private double _offset3dVertical;

    [UgoProperty]
    public double Offset3DVertical
    {
        get => _offset3dVertical;
        set
        {
            _offset3dVertical = value;
            TreeTextChanged();
        }
    }


    /// <summary>
    /// Only the Y component, the vertical offset, enters the heights below.
    /// </summary>
    public Point3d ShiftPoint => new Point3d(Offset3DHorizontal, Offset3DVertical, default);

    /// <summary>
    /// With a parent first height of 2.0 and a vertical offset of 0.5, the thread starts at 2.5.
    /// </summary>
    public double FirstPointHeight => ParentTrace.FirstPointHeight + ShiftPoint.Y;
    public double LastPointHeight => ParentTrace.LastPointHeight + ShiftPoint.Y;


    protected ISlopeTrace ParentTrace => ParentObject as ISlopeTrace ?? throw new NullReferenceException();

    protected string GetHeightString()
    {
        if (!FirstPointHeight.EqualsWithEpsilon(LastPointHeight))
        {
            // Unequal heights print as a two-decimal invariant range such as 2.50-3.00.
            return $"{FirstPointHeight.ToInvariantString("0.00")}-{LastPointHeight.ToInvariantString("0.00")}";
        }
        return $"{DoubleParser.ToString(FirstPointHeight)}";
    }

    public double GetHeightByPosition(Point3d point) => GetHeightByCpIndex(ParentTrace.GetCpIndexByPosition(point));

    public double GetHeightByCpIndex(int cpInd)
    {
        switch (cpInd)
        {
        // Indices 0 and -1 both resolve to the first point height.
        case 0 or -1:
            return FirstPointHeight;
        case 1:
            return LastPointHeight;
        default:
            return GetTraceHeight(cpInd);
        }
    }

    private double GetTraceHeight(int cpInd)
    {
        if (ParentObject is not AcadTrace trace)
        {
            return default;
        }

        var len1 = trace.GetSegmentLength(0, cpInd, ThreadId!);
        var len2 = trace.GetSegmentLength(0, 1, ThreadId!);

        // Linear by length: first 2, last 4, length to the point 3 of a total 12 gives 2 + 2 ×
        // 3/12 = 2.5.
        return (LastPointHeight - FirstPointHeight) * len1 / len2 + FirstPointHeight;
    }



    
    public double Length => (ParentObject as AcadTrace)?.Length ?? 0d;
    



    /// <summary>
    /// Builds a new list from the parent's extensions on every access.
    /// </summary>
    public IReadOnlyList<Segment> GeomSegments => ParentTrace.GetThreadExtensions(ThreadId!).ToList();



    public void TreeTextChanged() => NotifyPropertyChanged(nameof(TreeText));


    public void ResetGapSegments()
    {
        GapSegments.Clear();
        Modify();
    }

    public void SetGap(Point3d basePoint, Point3d endPoint, double gapSize)
    {
        if (gapSize < 0.0)
        {
            return;
        }

        // Endpoints closer than 0.1 define no gap and are ignored.
        if ((basePoint - endPoint).Length() < 0.1)
        {
            return;
        }

        var gapSegment = GetGapSegment(basePoint, endPoint, out bool isReversed);
        // Clearing a gap that does not exist changes nothing.
        if (gapSegment is null && gapSize.IsZero())
        {
            return;
        }

        if (gapSegment is null)
        {
            // A new entry stores the call's direction, with gapSize as its first size and 0 as its
            // second.
            gapSegment = new(basePoint, endPoint, gapSize, 0);
            GapSegments.Add(gapSegment);
            Modify();
            return;
        }


        // Direction picks the end: with a stored gap A→B, SetGap(B, A, 5) matches reversed and
        // sets EndGapSize.
        if (!isReversed)
        {
            if (!gapSegment.StartGapSize.EqualsWithEpsilon(gapSize))
            {
                gapSegment.StartGapSize = gapSize;
                Modify();
            }
        }
        else
        {
            if (!gapSegment.EndGapSize.EqualsWithEpsilon(gapSize))
            {
                gapSegment.EndGapSize = gapSize;
                Modify();
            }
        }

        // After a size change, an entry that reports IsEmptyGaps is dropped from the table.
        if (gapSegment.IsEmptyGaps)
        {
            GapSegments.Remove(gapSegment);
            Modify();
        }
    }

    protected SectionTraceGap? GetGapSegment(Point3d basePoint, Point3d endPoint, out bool isReversed)
    {
        bool reversed = false;
        var gapSegment = GapSegments.FirstOrDefault(gapSegment =>
        {
            // Points are matched with ==, not the epsilon used for sizes; the flag is set only on
            // a match, so it stays false when nothing is found.
            if (gapSegment.StartPoint == basePoint && gapSegment.EndPoint == endPoint)
            {
                reversed = false;
                return true;
            }

            if (gapSegment.StartPoint == endPoint && gapSegment.EndPoint == basePoint)
            {
                reversed = true;
                return true;
            }

            return false;
        });

        isReversed = reversed;
        return gapSegment;
    }
}
