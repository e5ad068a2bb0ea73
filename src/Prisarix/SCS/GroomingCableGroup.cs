/*
 * Holds a named group of segment cables and insertion-sorts them by board label, then by group
 * number, using ordinal string comparison.
 */
using Prisarix.Studio;
using System;
using System.Collections.Generic;

namespace Prisarix.SCS;

public sealed class GroomingCableGroup : IComparer<ScsSegmentCable>
{
    public string GroupName { get; set; }
    public List<ScsSegmentCable> Cables { get; } = new List<ScsSegmentCable>();

    public void Sort()
    {
        Prisarix.Studio.CollectionUtills.InsertionSort(Cables, this);
    }

    int IComparer<ScsSegmentCable>.Compare(ScsSegmentCable x, ScsSegmentCable y)
    {
        // Equal references, including two nulls, compare equal, and otherwise a null sorts before
        // any cable.
        if ((object)x == y) return 0;
        if (y == null) return 1;
        if (x == null) return -1;

        var compareResult = string.Compare(x.ElBoardLabel, y.ElBoardLabel, StringComparison.Ordinal);

        if (compareResult == 0)
            compareResult = string.Compare(x.ElGroupNumber, y.ElGroupNumber, StringComparison.Ordinal);

        return compareResult;
    }
}
