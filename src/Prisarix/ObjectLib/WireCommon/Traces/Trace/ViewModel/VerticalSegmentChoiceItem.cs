/*
 * Describes one entry in the vertical segment choice list: the target segment, its display text,
 * and whether it may be picked. Create fills the caller's format with the title {0}, the lower
 * height {1}, the upper height {2} and the length {3}.
 */
using Prisarix.SCS;
using Prisarix.Common.Guard;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace.ViewModel;

public sealed class VerticalSegmentChoiceItem
{
    private const double MillimetersInMeter = 1000d;

    public static VerticalSegmentChoiceItem Create(ScsVerticalStructSegment segment, string format, bool isAvailable)
    {
        Guard.ThrowIf.Argument.IsNull(segment);
        Guard.ThrowIf.Argument.IsNull(format);
        
        // The length is divided by 1000 before formatting, so a Length of 2500 is shown as 2.5.
        // The heights are passed unscaled.
        string text = string.Format(format, 
            segment.TitleName,
            segment.HeightDown,
            segment.HeightUp,
            segment.Length / MillimetersInMeter);
        return new VerticalSegmentChoiceItem(segment, text, isAvailable);
    }
    
    public VerticalSegmentChoiceItem(IScsWireTraceSegment target, string text, bool isAvailable)
    {
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(text);
        
        Target = target;
        Text = text;
        IsAvailable = isAvailable;
    }
    
    public IScsWireTraceSegment Target { get; }
    public string Text { get; }
    public bool IsAvailable { get; }
}
