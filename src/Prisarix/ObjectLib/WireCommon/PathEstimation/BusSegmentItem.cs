/*
 * Models one cable segment of a bus, as shown in a tree view, with the trace segments it runs
 * along and a cord built from the net. Its length comes from Length, which sums the segment
 * lengths in geometric routing mode and otherwise returns a stored value. LengthWithSafePrp adds a
 * safety margin to that length and scales it for display. Text combines the routing state with
 * that figure.
 */
using Prisarix.Platform.Localization;
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Traces.Wire;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.PathEstimation;

public sealed class BusSegmentItem : ItemComposite
{
    public BusSegmentItem(IAcadNet net, int segmentIndex, string controlDeviceName)
    {
        net.EnsureIsNotNull();
        Wire = new ScsCord(net);
        Segments = new List<ITraceSegment>();
        SegmentIndex=segmentIndex;
        ControlDeviceName = controlDeviceName;
    }

    /// <summary>
    /// Defaults to true, so a new item is shown as routed, with its length, until a caller sets it
    /// to false.
    /// </summary>
    public bool IsRouted { private get; set; } = true;
    public bool ReturnSegment { get; set; }
    public object? FromPoint { get; set; }
    public object? ToPoint { get; set; }

    [Property(Text = WireCommonLocalizationDictionary.CABLE_NUM, ReadOnly = true), PropertyOrder(3)]
    public int SegmentIndex { get; }
    public string ControlDeviceName { get; }

    [Property(Text = WireCommonLocalizationDictionary.TRACES_TEXT, Category = WireCommonLocalizationDictionary.TRACES_CATEGORY, ReadOnly = true)]
    public List<ITraceSegment> Segments { get; }
    [Property(Text = WireCommonLocalizationDictionary.WIRE_TYPE, ReadOnly = true), PropertyOrder(1)]
    public string WireString => Wire.ToString();
    public ScsCord Wire { get; set; }
    public ICableUnion? CableUnion { get; set; }

    private bool _takeIntoAccount = true;
    public bool TakeIntoAccount
    {
        get => _takeIntoAccount;
        set => _takeIntoAccount = value;
    }

    public override IEnumerable<Enum> Images => new List<Enum> { Db.Images.DefaultBusTrace };
    public bool IsRadioChanel { private get; set; }

    public override string Text
    {
        get
        {
            if (IsRouted)
            {
                return WireCommonLocalizationDictionary.ROUTED.GetLocalizedString() +
                    string.Format(WireCommonLocalizationDictionary.PATH_STRING_ROUTED.GetLocalizedString(),
                        DoubleParser.ToString(LengthWithSafePrp, null));
            }
            // When the item is not routed, the radio-channel flag only picks which of two fixed
            // labels to show; no length appears.
            return IsRadioChanel ?WireCommonLocalizationDictionary.ROUTED_RADIO_CHANEL.GetLocalizedString() : WireCommonLocalizationDictionary.NOT_ROUTED.GetLocalizedString();
        }
    }

    /// <summary>
    /// Adds up Length over every trace segment; an empty Segments list gives 0.
    /// </summary>
    private double GetLength()
    {
        double length = 0;
        foreach (ITraceSegment iter in Segments)
        {
            length += iter.Length;
        }
        return length;
    }

    [Property(Text = WireCommonLocalizationDictionary.LENGHT_METER, ReadOnly = true), PropertyOrder(2)]
    public double LengthWithSafePrp => Math.Round(GetSafeLength(Length) / 1000, 2);

    private double GetSafeLength(double length)
    {
        // Math.Ceiling rounds the scaled length up to a whole unit before any division, so the
        // margin never shortens the result.
        return Math.Ceiling(length * (1 + ScsCord.SafeCoefStatic / 100));
    }

    public double DebugLength => Length / 1000;
    /// <summary>
    /// In Geometric mode the value is recomputed from Segments on every read, and anything set is
    /// ignored. The setter still stores it for the other modes.
    /// </summary>
    public double Length
    {
        get
        {
            if (TraceRoutingMethod==TraceRoutingMethodEnum.Geometric)
            {
                return GetLength();
            }
            return _length;
        }

        set => _length = value;
    }

    public TraceRoutingMethodEnum TraceRoutingMethod { private get; set; }

    private double _length;
}
