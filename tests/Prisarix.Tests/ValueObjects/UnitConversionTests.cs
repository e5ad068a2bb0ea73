/*
 * Builds value objects with their static From… factories, reads them back with the GetValueIn…
 * accessors, and compares each result with the expected figure rounded to the decimal places given
 * as xUnit's third Assert.Equal argument. Round trips from one unit to another and back check that
 * both directions use matching factors. The last test checks that the percent ratio types throw an
 * ArgumentException for values outside their ranges, whether made from a number, parsed from text
 * or produced by adding two values. It also checks that multiplying a ratio by a luminous flux
 * scales the flux.
 */
using System;
using Prisarix.ValueObjects.Common;
using Prisarix.ValueObjects.Electricity;
using Prisarix.ValueObjects.Piping;
using Prisarix.ValueObjects.Sound;
using Xunit;

namespace Prisarix.Tests.ValueObjects
{
    /// <summary>
    /// Prisarix.ValueObjects' unit conversions: a quantity made in one unit and read in another, and back (lengths in mm, cm, dm, m, km,
    /// inches, feet and typographic points; areas in mm², m² and ft²; flows in m³/h and l/s; power, pressure and mass in
    /// their multiples; lighting per square foot; sound pressure in decibels), and the ranges of the ratio quantities
    /// given in percent (efficiency up to 100 %, safety factor from 100 %, parsed as a fraction).
    /// </summary>
    public sealed class UnitConversionTests
    {
        [Fact]
        public void Lengths_and_areas_read_in_every_unit()
        {
            var tenFeet = Distance.FromFt(10);
            // 10 ft × 0.3048 m/ft = 3.048 m; the other readings come from the same length, such as
            // 120 in and 304.8 cm.
            Assert.Equal(3.048, tenFeet.GetValueInM().Value, 12);
            Assert.Equal(10, tenFeet.GetValueInFt().Value, 12);
            Assert.Equal(120, tenFeet.GetValueInInch().Value, 10);
            Assert.Equal(304.8, tenFeet.GetValueInCm().Value, 10);
            Assert.Equal(30.48, tenFeet.GetValueInDm().Value, 10);
            Assert.Equal(0.003048, tenFeet.GetValueInkM().Value, 12);
            Assert.Equal(3048, tenFeet.GetValueInMm().Value, 9);
            Assert.Equal(2.54, Distance.FromInch(100).GetValueInM().Value, 12);
            Assert.Equal(0.25, Distance.FromCm(25).GetValueInM().Value, 12);
            Assert.Equal(2.5, Distance.FromDm(25).GetValueInM().Value, 12);
            // One inch is 72 typographic points.
            Assert.Equal(72, Distance.FromInch(1).GetValueInPunkt().Value, 4);
            Assert.Equal(12, Distance.FromPunkt(12).GetValueInPunkt().Value, 9);

            var coordinate = Coordinate.FromFt(-2);
            // A Coordinate keeps its sign: −2 ft × 304.8 mm/ft = −609.6 mm.
            Assert.Equal(-609.6, coordinate.GetValueInMm().Value, 9);
            Assert.Equal(-0.6096, coordinate.GetValueInM().Value, 12);
            Assert.Equal(-2, coordinate.GetValueInFt().Value, 12);
            Assert.Equal(1.5, Coordinate.FromMm(1500).GetValueInM().Value, 12);

            // One square foot is 0.3048² = 0.09290304 m².
            Assert.Equal(0.09290304, Square.FromFt2(1).GetValueInM2().Value, 12);
            Assert.Equal(2e6, Square.FromM2(2).GetValueInMm2().Value, 6);
            // Three square feet go to m² and back, so the two Square factors must invert each
            // other to nine places.
            Assert.Equal(3, Square.FromM2(Square.FromFt2(3).GetValueInM2().Value).GetValueInFt2().Value, 9);
        }

        [Fact]
        public void Flows_powers_pressures_masses_lighting_and_sound()
        {
            // 36 m³/h ÷ 3600 s/h = 0.01 m³/s, which is 10 l/s.
            Assert.Equal(0.01, VolumeFlow.FromM3PerHour(36).GetValueInM3PerSecond().Value, 12);
            Assert.Equal(10, VolumeFlow.FromM3PerHour(36).GetValueInLPerSecond().Value, 9);
            Assert.Equal(36, VolumeFlow.FromLPerSecond(10).GetValueInM3PerHour().Value, 9);

            Assert.Equal(2500, Power.FromKiloWatts(2.5).GetValueInWatts().Value, 9);
            Assert.Equal(0.75, Power.FromWatts(750).GetValueInKiloWatts().Value, 12);
            Assert.Equal(1500, Pressure.FromkPa(1.5).GetValueInPa().Value, 9);
            Assert.Equal(0.2, Pressure.FromPa(200).GetValueInkPa().Value, 12);
            Assert.Equal(2500, Weight.FromT(2.5).GetValueInKg().Value, 9);
            Assert.Equal(0.25, Weight.FromG(250).GetValueInKg().Value, 12);
            Assert.Equal(2500, Weight.FromKg(2.5).GetValueInG().Value, 9);
            Assert.Equal(2500, LinearWeight.FromKgPerM(2.5).GetValueInGPerM().Value, 9);
            Assert.Equal(3, LuminousFlux.FromLumens(3000).GetValueInKiloLumens().Value, 12);

            // 1 m² is 10.7639 ft²: 10 lm/ft² is about 107.6 lx, 1 W/ft² about 10.76 W/m².
            Assert.Equal(107.639104, Illumination.FromLumensToOnSquareFeet(10).GetValueInLux().Value, 5);
            Assert.Equal(10, Illumination.FromLux(107.639104167).GetValueInLumensToSquareFeet().Value, 6);
            // The expected value is exactly 10.7639 to nine places, so SpecificPower uses this
            // rounded factor, unlike the 107.639104 checked for Illumination above; 21.5278 ÷
            // 10.7639 then gives exactly 2 below.
            Assert.Equal(10.7639, SpecificPower.FromWattsPerSquareFeet(1).GetValueInWattsPerSquareMeter().Value, 9);
            Assert.Equal(2, SpecificPower.FromWattsPerSquareMeter(21.5278).GetValueInWattsPerSquareFeet().Value, 9);

            // 94 dB is about 1 Pa (reference 20 µPa); 0 dB is the reference itself.
            Assert.Equal(1.0024, SoundPressure.FromDecibel(94).GetValueInPa().Value, 4);
            Assert.Equal(0.00002, SoundPressure.FromDecibel(0).GetValueInPa().Value, 12);
            Assert.Equal(94, SoundPressure.FromPa(SoundPressure.FromDecibel(94).GetValueInPa().Value).GetValueInDecibel().Value, 9);
            // 20·log10(0.0002 / 0.00002) = 20·log10(10) = 20 dB.
            Assert.Equal(20, SoundPressure.FromPa(0.0002).GetValueInDecibel().Value, 9);
        }

        [Fact]
        public void Ratios_given_in_percent_keep_their_ranges()
        {
            Assert.Equal(0.85, Efficiency.FromPercents(85).GetValueInParts().Value, 12);
            Assert.Equal(85, Efficiency.FromParts(0.85).GetValueInPercents().Value, 9);
            // A value just over 1 part is still accepted, so the upper bound leaves a small
            // margin.
            Assert.Equal(1.000005, Efficiency.FromParts(1.000005).GetValueInParts().Value, 12);
            Assert.ThrowsAny<ArgumentException>(() => Efficiency.FromPercents(150));
            Assert.ThrowsAny<ArgumentException>(() => Efficiency.FromParts(-0.01));
            // Text with a decimal comma is read as parts, so "90" below means 90 parts and is out
            // of range.
            Assert.Equal(0.9, Efficiency.Parse("0,9").GetValueInParts().Value, 12);
            Assert.ThrowsAny<ArgumentException>(() => Efficiency.Parse("90"));

            // 120 % is 1.2 parts, while 99 % falls below the 100 % floor and is rejected.
            Assert.Equal(1.2, SafetyFactor.FromPercents(120).GetValueInParts().Value, 12);
            Assert.Equal(100, SafetyFactor.FromParts(1).GetValueInPercents().Value, 9);
            Assert.ThrowsAny<ArgumentException>(() => SafetyFactor.FromPercents(99));

            Assert.Equal(80, CalculatedLoadFactor.FromPercents(80).GetValueInPercents().Value, 9);
            // 0.5 and 8.5 parts both fall outside the accepted range, while 80 % passes.
            Assert.ThrowsAny<ArgumentException>(() => CalculatedLoadFactor.FromParts(0.5));
            Assert.ThrowsAny<ArgumentException>(() => CalculatedLoadFactor.FromParts(8.5));
            // The sum 0.9 + 0.8 = 1.7 exceeds the rate's range, so the + operator throws.
            Assert.ThrowsAny<ArgumentException>(() => LightUtilizationRate.FromParts(0.9) + LightUtilizationRate.FromParts(0.8));
            // 60 % of 10 000 lm is 6000 lm.
            Assert.Equal(6000, (LightUtilizationRate.FromPercents(60) * LuminousFlux.FromLumens(10000)).GetValueInLumens().Value, 9);
        }
    }
}
