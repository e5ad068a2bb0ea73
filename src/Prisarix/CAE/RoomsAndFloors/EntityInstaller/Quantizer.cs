/*
 * Snaps lengths in metres to multiples of a quant given in millimetres. A quant of zero passes
 * every value through unchanged.
 */
using Prisarix.Extensions;
using System;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller;

public sealed class Quantizer
{
    public double QuantSizeInMeter { get; }       
    
    public Quantizer(double quantSizeInMillimeter)
    {
        QuantSizeInMeter = quantSizeInMillimeter * 0.001;
    }
        
    public double Floor(double valueInMeter)
    {
        Guard.ThrowIf.Precondition.Failed(QuantSizeInMeter.GreaterOrEqual(0), "QuantSizeInMeter.GreaterOrEqual(0)");
        if (QuantSizeInMeter.IsZero())
        {
            return valueInMeter;
        }
        // The ratio is rounded to 6 places before flooring, so floating noise such as 2.9999999
        // counts as 3. For a 10 mm quant, Floor(1.239) gives 1.23 and Ceil(1.231) gives 1.24.
        return Math.Round(Math.Floor(Math.Round(valueInMeter / QuantSizeInMeter, 6)) * QuantSizeInMeter, 9);
    }
        
    public double Ceil(double valueInMeter)
    {
        Guard.ThrowIf.Precondition.Failed(QuantSizeInMeter.GreaterOrEqual(0), "QuantSizeInMeter.GreaterOrEqual(0)");
        if (QuantSizeInMeter.IsZero())
        {
            return valueInMeter;
        }
        return Math.Round(Math.Ceiling(Math.Round(valueInMeter / QuantSizeInMeter, 6)) * QuantSizeInMeter, 9);
    }

    public double CeilNotBiggerThan(double value, double maxValue)
    {
        var ceilValue = Ceil(value);
        // Rounds up unless that would pass the limit, and then rounds the limit down. With a 0.01
        // quant, a value of 1.234 and a maximum of 1.235, the result is 1.23.
        return ceilValue > maxValue 
            ? Floor(maxValue) 
            : ceilValue;
    }
}
