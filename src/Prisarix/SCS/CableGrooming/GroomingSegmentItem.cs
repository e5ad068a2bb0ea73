/*
 * Tree node for one trace segment. It runs the grooming check of the segment's real trace and
 * shows the outcome as its text, color and category. The node starts green. It exposes the trace's
 * ScsCanal so the root can group it by mount system, and it passes on the trace's property grid
 * image when the trace provides one.
 */
using Prisarix.Extensions;
using Prisarix.Kit;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;

namespace Prisarix.SCS.CableGrooming;

internal sealed class GroomingSegmentItem : ItemComposite, IPropertyGridImageProvider
{
    private readonly Prisarix.Acad.ITraceSegment _segment;
        
    public GroomingSegmentItem(Prisarix.Acad.ITraceSegment segment)
    {
        var rt = segment.RealTrace;

        _segment = segment;
        TextColor = CwColors.Green;
        IsCategorized = true;
        OnPropertyGridImageChanged();
    }

    public override IEnumerable<Enum> Images => new List<Enum>() { ObjectLib.WireCommon.Db.Images.ControlCableNonstandard };

    /// <summary>
    /// Null when the segment has no real trace or the trace has no ScsCanal child.
    /// </summary>
    public ScsCanal Canal => _segment.RealTrace?.GetChild<ScsCanal>();

    /// <summary>
    /// Null when the real trace is missing or does not supply a property grid image.
    /// </summary>
    Kit.ImageContainer.IImageSource IPropertyGridImageProvider.PropertyGridImage => (_segment.RealTrace as IPropertyGridImageProvider)?.PropertyGridImage;

    public event EventHandler PropertyGridImageChanged;

    private void OnPropertyGridImageChanged() =>
        PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);

    /// <summary>
    ///     Производит проверку укладки в сегменте трассы и отображает её результат в узле дерева
    /// </summary>
    internal GroomingItem DoGrooming()
    {
        // Traces that do not support grooming yield null and leave the node's text, color and
        // category unchanged.
        if (_segment.RealTrace is not IScsWireTraceSegment w)
        {
            return null;
        }

        GroomingItem groomingItem = w.DoGrooming();

        // FillCorrect alone picks green with the "right" label or red with the "error" label.
        if (groomingItem.FillCorrect)
        {
            TextColor = CwColors.Green;
            Category = WireCommonLocalizationDictionary.Grooming_RIGHT.GetLocalizedString();
        }
        else
        {
            TextColor = CwColors.Red;
            Category = WireCommonLocalizationDictionary.Grooming_ERROR.GetLocalizedString();
        }

        // The localized message receives the fill coefficient as its first placeholder argument,
        // both for a correct fill and for a failed one.
        Text = string.Format(WireCommonLocalizationDictionary.Grooming_MSG.GetLocalizedString(),
            groomingItem.FillCoef.ToString());

        return groomingItem;
    }
}
