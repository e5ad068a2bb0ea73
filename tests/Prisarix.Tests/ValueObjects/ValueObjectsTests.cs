/*
 * Checks that Temperature and Angle convert between their units, compare equal within a tolerance,
 * order through their operators, and reject input below absolute zero, NaN or infinite values with
 * an ArgumentException.
 */
using System;
using Prisarix.ValueObjects.Common;
using Xunit;

namespace Prisarix.Tests.ValueObjects
{
    public class ValueObjectsTests
    {
        [Fact]
        public void TemperatureConvertsBetweenCelsiusAndKelvinAndRejectsBelowAbsoluteZero()
        {
            var fromCelsius = Temperature.FromC(20);

            Assert.Equal(293.15, fromCelsius.GetValueInK().Value, 9);
            Assert.Equal(20, fromCelsius.GetValueInC().Value, 9);
            // 293.4 K is 0.25 from 293.15 K, inside the 0.5 tolerance, while 294 K is 0.85 away.
            Assert.True(fromCelsius.Equals(Temperature.FromK(293.4), 0.5));
            Assert.False(fromCelsius.Equals(Temperature.FromK(294), 0.5));
            // −274 °C lies below absolute zero, which is −273.15 °C.
            Assert.ThrowsAny<ArgumentException>(() => Temperature.FromC(-274));
            Assert.ThrowsAny<ArgumentException>(() => Temperature.FromK(double.NaN));
        }

        [Fact]
        public void AnglesCompareByTheirValueInRadians()
        {
            var right = Angle.FromDegrees(90);

            Assert.Equal(Math.PI / 2, right.GetValueInRadians().Value, 12);
            Assert.True(right.Equals(Angle.HalfPi, Angle.FromRadians(1e-12)));
            Assert.True(Angle.Pi > right);
            Assert.True(right + right >= Angle.Pi);
            // Two nulls compare equal, but ordering a value against null throws.
            Assert.True((Angle)null == (Angle)null);
            Assert.ThrowsAny<ArgumentException>(() => right < null);
            Assert.ThrowsAny<ArgumentException>(() => Angle.FromDegrees(double.PositiveInfinity));
        }
    }
}
