/*
 * Handles a last band boundary that falls too close to the end of the width. An empty input gives
 * an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller;

public sealed class RowWidthQuantizedPositionAdjuster
{        
    public List<double> Adjust(IReadOnlyList<double> coordinates, Quantizer quantizer
        , in PlacementParameters parameters)
    {
        var (length, placementDistance, margin) = parameters;
        if (coordinates.Count == 0)
            return new List<double>();
        var lastEntityPosition = coordinates.Last();
        Guard.ThrowIf.Precondition.Failed(length - placementDistance <= lastEntityPosition && lastEntityPosition <= length
            ,"length - placementDistance <= lastEntityPosition && lastEntityPosition <= length");
        var newCoordinates = new List<double>(coordinates);
        var lastEntityOffset = length - lastEntityPosition;
        var minOffset = Math.Min(placementDistance, margin);
        // A gap under a quarter of minOffset is treated as too small. For length 10, spacing and
        // margin 3.4, and positions [3.3, 6.6, 9.9], the gap is 0.1, which is under 0.85. The
        // position 9.9 becomes 6.6 + Floor(3.4/4)·2 = 8.3.
        if (lastEntityOffset < minOffset / 4.0)
        {
            newCoordinates.RemoveAt(newCoordinates.Count - 1);
            lastEntityPosition = newCoordinates.Count > 0 ? newCoordinates.Last() : 0.0;
            const double divider = 4.0;
            var lastEntityHalfSpace = length - lastEntityPosition;
            var lastPosition = lastEntityPosition + quantizer.Floor(lastEntityHalfSpace / divider) * 2.0;
            newCoordinates.Add(lastPosition);
        }
        return newCoordinates;
    }
}
