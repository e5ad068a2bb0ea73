/*
 * Spreads entity positions along a length with spacing no larger than PlacementDistance. The end
 * offsets are no larger than the smaller of margin and spacing, and positions are kept on the
 * quant grid. Short lengths are handled directly with one or two entities. Longer lengths get
 * evenly spaced positions starting at the rounded-down end offset, which QuantizedPositionsAligner
 * then re-centres. When the result has more positions than the estimated interval count, a second
 * pass with a fixed interval count is tried and kept only if it yields the same number of
 * positions.
 */
using Prisarix.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller;

public sealed class SymmetricDistanceDivider
{
    private readonly Quantizer _quantizer;

    public SymmetricDistanceDivider(Quantizer quantizer)
    {
        Guard.ThrowIf.Argument.IsNull(quantizer);
        _quantizer = quantizer;
    }

    public List<double> GeneratePositions(in PlacementParameters parameters)
    {
        if (TryProcessEdgeCases(in parameters, out var result))
        {
            return result;
        }
        var coordinates = GeneratePositionInternal(in parameters);
        // For length 10, spacing and margin 3 and a 0.01 quant, the first pass gives [2, 4, 6, 8]
        // while the estimate is 2. The retry with three intervals gives six positions, so [2, 4,
        // 6, 8] is kept.
        if (coordinates.Count > GetOptimalPositionsCount(in parameters))
        {
            var coordinatesWithAlignment = GeneratePositionInternal(parameters, coordinates.Count);
            coordinates = coordinatesWithAlignment.Count == coordinates.Count
                ? coordinatesWithAlignment
                : coordinates;
        }
        return coordinates;
    }

    private bool TryProcessEdgeCases(in PlacementParameters parameters, out List<double> result)
    {
        var (length, placementDistance, margin) = parameters;
        var minOffset = Math.Min(margin, placementDistance);
        var coordinate = _quantizer.Floor(length / 2);
        // If the midpoint, rounded either way, is within minOffset of both ends, a single central
        // entity is enough. For length 5 and minOffset 3 this gives [2.5].
        if (coordinate <= minOffset && length - coordinate <= minOffset)
        {
            result = new List<double>{ coordinate };
            return true;
        }
        coordinate = _quantizer.Ceil(length / 2);
        if (coordinate <= minOffset && (length - coordinate) <= minOffset)
        {
            result = new List<double>{ coordinate };
            return true;
        }
        // The two-entity case applies when one spacing plus both end offsets reaches the length.
        // For length 7, spacing 3, margin 2 and a 0.01 quant, first is ceil(2.333) = 2.34, which
        // exceeds 2, so it becomes 2. Since 5 − 2 is not over 3, the result is [2, 5].
        if (length - (_quantizer.Floor(minOffset) + _quantizer.Floor(placementDistance)) <= minOffset)
        {
            var first = _quantizer.CeilNotBiggerThan(length / 3, minOffset);
            if (_quantizer.Ceil(length - first) - first > placementDistance)
            {
                result = new List<double>{ _quantizer.Floor(minOffset), _quantizer.Floor(minOffset) + _quantizer.Floor(placementDistance) };
            }
            else
            {
                result = new List<double>{ first, _quantizer.Ceil(length - first) };
            }
            return true;
        }
        result = null;
        return false;
    }

    private int GetOptimalPositionsCount(in PlacementParameters parameters)
    {
        var length = parameters.Length;
        var placementDistance = parameters.PlacementDistance;
        var margin = Math.Min(parameters.Margin, placementDistance);
        // The estimate counts intervals, not positions: the usable span divided by the spacing,
        // rounded up.
        var deltaLocal = length - (_quantizer.Floor(margin) + margin);
        var optimalPositionsCount = Math.Ceiling(Math.Round(deltaLocal / placementDistance, 6));
        return (int)optimalPositionsCount;
    }

    private List<double> GeneratePositionInternal(in PlacementParameters parameters, int targetEntitiesCount = 0)
    {
        var (length, placementDistance, margin) = parameters;
        var coordinates = new List<double>();
        var minOffset = Math.Min(margin, placementDistance);
        var edgeOffset = _quantizer.Floor(minOffset);
        var delta = length - (edgeOffset + minOffset);
        // The span between the two end offsets is split into the fewest intervals that do not
        // exceed the spacing. The step is then rounded up on the quant grid but capped at the
        // spacing.
        var positionsCount = (int)Math.Ceiling(Math.Round(delta / placementDistance, 6));
        if (targetEntitiesCount != 0)
        {
            positionsCount = targetEntitiesCount - 1;
        }
        var deltaLocal = delta / positionsCount;
        deltaLocal = _quantizer.CeilNotBiggerThan(deltaLocal, placementDistance);
        var minPosition = _quantizer.QuantSizeInMeter.IsZero()
            ? minOffset
            : 0.0;
        // With a quant, the loop runs out to the end of the length rather than stopping one offset
        // short, and the aligner trims the result afterwards. For length 10, offset 3 and step 2,
        // the bound is 3, which gives [3, 5, 7, 9].
        var maxI = (int)Math.Round((length - edgeOffset - minPosition) / deltaLocal, 6);
        for (var i = 0; i <= maxI; i++)
        {
            coordinates.Add(edgeOffset + deltaLocal * i);
        }
        if (_quantizer.QuantSizeInMeter.IsZero() == false)
        {
            var adjuster = new QuantizedPositionsAligner();
            coordinates = adjuster.Align(coordinates, _quantizer, parameters);
        }
        return coordinates;
    }
}
