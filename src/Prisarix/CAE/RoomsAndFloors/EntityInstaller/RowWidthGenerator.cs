/*
 * Splits a width into equal bands whose boundaries are multiples of a quantized step. The margin
 * is ignored here and is only passed to the adjuster.
 */
using Prisarix.Extensions;
using System;
using System.Collections.Generic;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller;

public sealed class RowWidthGenerator
{
    private readonly Quantizer _quantizer;

    public RowWidthGenerator(Quantizer quantizer)
    {
        Guard.ThrowIf.Argument.IsNull(quantizer);
        _quantizer = quantizer;
    }

    public List<double> GeneratePositions(in PlacementParameters parameters)
    {
        return GeneratePositionsInternal(in parameters);
    }

    private List<double> GeneratePositionsInternal(in PlacementParameters parameters)
    {
        var (length, placementDistance, _) = parameters;
        var coordinates = new List<double>();
        // The band count is the width divided by the rounded-down spacing, rounded up. For width
        // 10 and spacing 4.243 with a 0.01 quant, that is ceil(10/4.24) = 3. The half-step 1.667
        // rounds up to 1.67, giving a step of 3.34 and boundaries 3.34 and 6.68.
        var aligned = Math.Ceiling(Math.Round(length / _quantizer.Floor(placementDistance), 6));
        var delta = _quantizer.CeilNotBiggerThan(length / aligned / 2, placementDistance / 2) * 2;
        var pos = delta;
        while (pos.Less(length))
        {
            coordinates.Add(pos);
            pos += delta;
        }
        if (_quantizer.QuantSizeInMeter.IsZero() == false)
        {
            var adjuster = new RowWidthQuantizedPositionAdjuster();
            return adjuster.Adjust(coordinates, _quantizer, parameters);
        }
        return coordinates;
    }
}
