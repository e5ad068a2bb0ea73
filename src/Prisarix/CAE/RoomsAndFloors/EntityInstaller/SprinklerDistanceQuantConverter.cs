/*
 * Supplies the fixed list of quant choices 0, 10, 50 and 100; a 0 passed to Quantizer disables
 * rounding.
 */
using Prisarix.Studio;
using System.Collections.Generic;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller;

public sealed class SprinklerDistanceQuantConverter: ValueListConverter<object, double>
{            
    public const double DefaultQuant = 10;

    protected override List<double> GetValues(object obj)
        => new() { 0, DefaultQuant, 50, 100 };
}
