/*
 * Shifts quantized positions produced by SymmetricDistanceDivider so that the gaps at both ends of
 * the length become nearly equal. The positions are moved as a whole and never rescaled.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller;

public sealed class QuantizedPositionsAligner
{
    public List<double> Align(IReadOnlyList<double> coordinates, Quantizer quantizer
        , in PlacementParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(coordinates);
        Guard.ThrowIf.Argument.IsNull(quantizer);
        var (length, placementDistance, margin) = parameters;
        var lastEntityPosition = coordinates.Last();
        // The last position must lie within one placement distance of the end, so the end gap is
        // never larger than the spacing.
        Guard.ThrowIf.Precondition.Failed(length - placementDistance <= lastEntityPosition
            && lastEntityPosition <= length
            ,"length - placementDistance <= lastEntityPosition && lastEntityPosition <= length");
        var minOffset = Math.Min(placementDistance, margin);
        var newCoordinates = new List<double>(coordinates);
        var lastEntityOffset = length - lastEntityPosition;
        // When the end gap exceeds the smaller of spacing and margin, the last entity is replaced
        // by two. One goes at length − minOffset, rounded up, and the other at the midpoint,
        // rounded down. For length 10, spacing 4, margin 2 and positions [2, 6.5], the result is
        // [2, 5, 8], which needs no shift.
        if (length - lastEntityPosition > minOffset)
        {
            newCoordinates.RemoveAt(newCoordinates.Count - 1);
            var pos2 = quantizer.Ceil(length - minOffset);
            var pos1 = quantizer.Floor(newCoordinates.Last() + (pos2 - newCoordinates.Last()) / 2);
            newCoordinates.Add(pos1);
            newCoordinates.Add(pos2);
            var firstPosition = newCoordinates.First();
            var firstPositionOffset = length - pos2;
            var midOffset = quantizer.Floor(Math.Abs(firstPosition - firstPositionOffset) / 2);
            TranslateCoordinates(newCoordinates, -midOffset);
        }
        // This check uses the end gap from before any change, so at most one of the two branches
        // runs, and neither runs when the gap equals minOffset. For length 10 with minOffset 3 and
        // positions [3, 6, 9], the shift is −1, which gives [2, 5, 8].
        if (lastEntityOffset < minOffset)
        {
            var firstPosition = newCoordinates.First();
            var lastPositionOffset = length - newCoordinates.Last();
            var tubLocalOffset = quantizer.Floor(Math.Abs(firstPosition - lastPositionOffset) / 2);
            TranslateCoordinates(newCoordinates, -tubLocalOffset);
        }
        return newCoordinates;        
    }

    private void TranslateCoordinates(IList<double> coordinates, double delta)
    {
        for (var i = 0; i < coordinates.Count; i++)
        {
            coordinates[i] += delta;
        }
    }
}
