/*
 * Root of the grooming tree. Each segment node is filed under one canal node per mount system, and
 * DoGrooming then runs the check on every segment, canal by canal.
 */
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;

namespace Prisarix.SCS.CableGrooming;

internal sealed class GroomingRootItem : ItemComposite
{
    public GroomingRootItem()
    {
        Text = WireCommonLocalizationDictionary.Grooming_IZDELIE.GetLocalizedString();
        IsCategorized = true;
    }

    public void Add(GroomingSegmentItem gsi)
    {
        ScsCanal gotCanal = gsi.Canal;

        // Segments whose trace has no ScsCanal child are dropped, so they never appear in the tree
        // or get checked.
        if (gotCanal == null)
        {
            return;
        }

        foreach (IItem item in Children)
        {
            if (item is not GroomingCanalItem canalItem) continue;

            // Mount systems are matched by reference. The first match takes the segment and
            // returns; if none matches, a new canal node is created and appended.
            if (canalItem.MountSystem == gotCanal.Db)
            {
                canalItem.Children.Add(gsi);
                return;
            }
        }

        var gci = new GroomingCanalItem(gotCanal.Db);

        gci.Children.Add(gsi);

        Children.Add(gci);
    }

    public override IEnumerable<Enum> Images => new List<Enum>() { ObjectLib.WireCommon.Db.Images.ScsElementsPart2 };

    public void DoGrooming()
    {
        foreach (GroomingCanalItem grCanalItem in GetChildren<GroomingCanalItem>())
        {
            foreach (GroomingSegmentItem grSegItem in grCanalItem.GetChildren<GroomingSegmentItem>())
            {
                // The result each segment returns is discarded here; only the node display
                // changes.
                grSegItem.DoGrooming();
            }
        }
    }
}
