/*
 * Checks comparisons and arithmetic on the quantity value objects. Each value is built from a unit
 * factory and read back in SI or another unit with GetValueIn methods. Results are compared to a
 * set number of decimal places. Operations the types refuse are expected to throw an
 * ArgumentException or a subclass of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.ValueObjects.Common;
using Prisarix.ValueObjects.Electricity;
using Prisarix.ValueObjects.Piping;
using Xunit;

namespace Prisarix.Tests.ValueObjects
{
    /// <summary>
    /// Prisarix.ValueObjects' comparisons and arithmetic between quantities: equality within a tolerance (inclusive), intervals given in
    /// either order with their 0.01 mm allowance, ordering by the SI value whatever unit a value was made in, null
    /// operands refused, the smaller-first ties of Min/Max; and the products and quotients that turn one quantity into
    /// another (area, length, weight per metre, current, reactive power, illuminance, pressure drop), with the results
    /// that would fall out of a quantity's range refused.
    /// </summary>
    public sealed class QuantityRulesTests
    {
        [Fact]
        public void Comparisons_tolerances_and_ordering()
        {
            // 1 m and 1001 mm differ by exactly the 1 mm tolerance and still count as equal;
            // 1001.1 mm does not.
            Assert.True(Distance.FromM(1).Equals(Distance.FromMm(1001), Distance.FromMm(1)));
            Assert.False(Distance.FromM(1).Equals(Distance.FromMm(1001.1), Distance.FromMm(1)));
            // The difference is 0.5 whichever operand is larger.
            Assert.Equal(0.5, Distance.FromM(1).Difference(Distance.FromM(1.5)).GetValueInM().Value, 12);
            // -2 m and -2000.5 mm differ by 0.5 mm: within 0.6 mm, outside 0.4 mm.
            Assert.True(Coordinate.FromM(-2).Equals(Coordinate.FromMm(-2000.5), Distance.FromMm(0.6)));
            Assert.False(Coordinate.FromM(-2).Equals(Coordinate.FromMm(-2000.5), Distance.FromMm(0.4)));
            // From -1 m to 2 m is 3 m.
            Assert.Equal(3, Coordinate.FromM(-1).DistanceTo(Coordinate.FromM(2)).GetValueInM().Value, 12);

            // The bounds are given high first and still make the interval 1..2.
            Assert.True(Coordinate.FromM(1.5).InInterval(Coordinate.FromM(2), Coordinate.FromM(1)));
            // 2.000009 m is 0.009 mm past the bound, inside the 0.01 mm allowance; 2.00002 m below
            // is 0.02 mm past it.
            Assert.True(Coordinate.FromM(2.000009).InInterval(Coordinate.FromM(1), Coordinate.FromM(2)));
            Assert.False(Coordinate.FromM(2.00002).InInterval(Coordinate.FromM(2), Coordinate.FromM(1)));
            Assert.False(Coordinate.FromM(-1).InInterval(Coordinate.FromM(0), Coordinate.FromM(1)));

            // 1 ft is 304.8 mm, and 11.9 in is 302.26 mm.
            Assert.True(Distance.FromFt(1) > Distance.FromInch(11.9));
            // 304.8 mm is exactly 1 ft, so >= holds and < fails.
            Assert.True(Distance.FromFt(1) >= Distance.FromMm(304.8));
            Assert.False(Distance.FromFt(1) < Distance.FromMm(304.8));
            Assert.True(Coordinate.FromM(-1) < Coordinate.Zero);
            var sorted = new List<ValueInInternationalSystemOfUnits> { Distance.FromM(2), Distance.FromMm(5), Distance.FromFt(1) };
            sorted.Sort();
            // Sorting by SI value gives 5 mm, 1 ft and 2 m. The values are rounded to 6 places to
            // cancel unit conversion noise.
            Assert.Equal(new[] { 0.005, 0.3048, 2 }, sorted.Cast<Distance>().Select(d => Math.Round(d.GetValueInM().Value, 6)));
            Assert.True(Distance.FromM(1) == Distance.FromMm(1000));
            Assert.True(Distance.FromM(1) != null);
            // Ordering against null throws on either side, while == and != accept null.
            Assert.ThrowsAny<ArgumentException>(() => Distance.FromM(1) > null);
            Assert.ThrowsAny<ArgumentException>(() => null <= Distance.FromM(1));

            var first = Distance.FromM(1);
            var same = Distance.FromMm(1000);
            // On a tie, Min and Max both return the first argument.
            Assert.Same(first, ValueObjectsMath.Min(first, same));
            Assert.Same(first, ValueObjectsMath.Max(first, same));
            // 1000 mm is smaller than 3 m, so Min returns it even though it is the second
            // argument.
            Assert.Same(same, ValueObjectsMath.Min(Distance.FromM(3), same));
        }

        [Fact]
        public void Products_and_quotients_between_quantities()
        {
            // 2 m times 3000 mm is 6 m², even with mixed units.
            Assert.Equal(6, (Distance.FromM(2) * Distance.FromMm(3000)).GetValueInM2().Value, 12);
            Assert.Equal(3, (Square.FromM2(6) / Distance.FromM(2)).GetValueInM().Value, 12);
            // Dividing by a negative coordinate gives a negative length of -3.
            Assert.Equal(-3, (Square.FromM2(6) / Coordinate.FromM(-2)).GetValueInM().Value, 12);
            Assert.Equal(3, Square.FromM2(9).Sqrt().GetValueInM().Value, 12);
            // 2 m² times a factor of 1.5 is 3 m².
            Assert.Equal(3, (Square.FromM2(2) * SafetyFactor.FromParts(1.5)).GetValueInM2().Value, 12);
            // A coordinate times a coordinate, a negative area and a division by zero are refused.
            Assert.ThrowsAny<ArgumentException>(() => Coordinate.FromM(-2) * Coordinate.FromM(3));
            Assert.ThrowsAny<ArgumentException>(() => Square.FromM2(1) - Square.FromM2(2));
            Assert.ThrowsAny<ArgumentException>(() => Square.FromM2(1) / 0.0);
            // The cast keeps -2.5 m.
            Assert.Equal(-2.5, ((Coordinate)Distance.FromM(-2.5)).GetValueInM().Value, 12);

            Assert.Equal(6, (LinearWeight.FromKgPerM(2) * Distance.FromM(3)).GetValueInKg().Value, 12);
            // 2 kg over 4 m is 0.5 kg/m, or 500 g/m.
            Assert.Equal(500, (Weight.FromKg(2) / Distance.FromM(4)).GetValueInGPerM().Value, 9);
            Assert.ThrowsAny<ArgumentException>(() => Weight.FromKg(2) / Distance.Zero);

            // 2200 W / 220 V is 10 A, and 230 V x 10 A is 2300 W.
            Assert.Equal(10, (Power.FromWatts(2200) / Voltage.FromVolts(220)).GetValueInAmperes().Value, 12);
            Assert.Equal(2300, (Voltage.FromVolts(230) * Current.FromAmperes(10)).GetValueInWatts().Value, 9);
            // 1000 W at efficiency 0.8 needs 1250 W.
            Assert.Equal(1250, (Power.FromWatts(1000) / Efficiency.FromParts(0.8)).GetValueInWatts().Value, 9);
            // At 800 W and 0.8 the apparent power is 1000 W, and the square root of 1000² - 800²
            // gives 600.
            Assert.Equal(600, Power.GetReactivePower(Power.FromWatts(800), Efficiency.FromParts(0.8)).GetValueInWatts().Value, 9);
            Assert.Equal(0, Power.GetReactivePower(Power.FromWatts(800), Efficiency.FromParts(0)).GetValueInWatts().Value, 12);
            // 1000 W over 20 m² is 50 W/m².
            Assert.Equal(50, (Power.FromWatts(1000) / Square.FromM2(20)).GetValueInWattsPerSquareMeter().Value, 9);
            // Over 0.000001 m² the result would be 10⁹ W/m², and it is refused as out of range.
            Assert.ThrowsAny<ArgumentException>(() => Power.FromWatts(1000) / Square.FromM2(0.000001));
            Assert.ThrowsAny<ArgumentException>(() => Power.FromWatts(1) - Power.FromWatts(2));
            Assert.ThrowsAny<ArgumentException>(() => Power.FromWatts(2) / Power.FromWatts(1));

            // 20 m² at 300 lx is 6000 lm; 6000 lm over 20 m² is 300 lx again.
            Assert.Equal(6000, (Square.FromM2(20) * Illumination.FromLux(300)).GetValueInLumens().Value, 9);
            Assert.Equal(300, (LuminousFlux.FromLumens(6000) / Square.FromM2(20)).GetValueInLux().Value, 9);
            // 400/300 lx is about 1.33 and is refused, while 300/400 gives 0.75 parts.
            Assert.ThrowsAny<ArgumentException>(() => Illumination.FromLux(400) / Illumination.FromLux(300));
            Assert.Equal(0.75, (Illumination.FromLux(300) / Illumination.FromLux(400)).GetValueInParts().Value, 12);

            // 1 kPa over 4 m is 1000 / 4 = 250 Pa/m.
            Assert.Equal(250, (Pressure.FromkPa(1) / Distance.FromM(4)).GetValueInPaPerM().Value, 9);
            // Both differences are taken as positive: 100 - 98 and the 5 - 3 between the two
            // velocities both give 2.
            Assert.Equal(2, Pressure.FromPa(100).Difference(Pressure.FromPa(98)).GetValueInPa().Value, 12);
            Assert.Equal(2, Velocity.FromMPerS(3).Difference(Velocity.FromMPerS(5)).GetValueInMs().Value, 12);
        }
    }
}
