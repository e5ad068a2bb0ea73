/*
 * Gathers factories and readers for the unit value types, one nested static class per unit, so
 * callers build a value from a plain double in a named unit and read the stored number back.
 * Factories named after the base unit pass the number through unchanged, while the others scale it
 * into the base unit first. Only a few units have readers. The two scalar classes forward to the
 * range-checked factories of their own types, so all value creation goes through one entry point.
 */
using System;

namespace Prisarix.Common.InternationalSystemOfUnits.Access
{
    /// <summary>
    /// Creates unit values from plain numbers and reads them back, one nested class a unit.
    /// </summary>
    public static class ValueObjectsAccess
    {
        public static class Meter
        {
            public static InternationalSystemOfUnits.Meter FromMeter(double value) => new InternationalSystemOfUnits.Meter(value);

            /// <summary>
            /// Takes the value by in reference and returns its stored number, which FromMeter and
            /// FromMillimeter both fill in metres.
            /// </summary>
            public static double ValueInMeter(in InternationalSystemOfUnits.Meter value) => value.Value;

            /// <summary>
            /// Millimetres are multiplied by 0.001 before storing, so 2500 gives a Meter of 2.5,
            /// and ValueInMeter then returns 2.5, not 2500.
            /// </summary>
            public static InternationalSystemOfUnits.Meter FromMillimeter(double value) => new InternationalSystemOfUnits.Meter(value * 0.001);
        }

        public static class SquareMeter
        {
            public static InternationalSystemOfUnits.SquareMeter FromSquareMeter(double value) => new InternationalSystemOfUnits.SquareMeter(value);

            /// <summary>
            /// One square millimetre is 1e-06 square metres, so 250000 gives 0.25.
            /// </summary>
            public static InternationalSystemOfUnits.SquareMeter FromSquareMillimeter(double value) => new InternationalSystemOfUnits.SquareMeter(value * 1e-06);
        }

        public static class Radian
        {
            public static double ValueInRadian(in InternationalSystemOfUnits.Radian value) => value.Value;

            /// <summary>
            /// Multiplies by π/180, so 90 gives about 1.5708 and 180 gives π; ValueInRadian returns
            /// that radian number, never the degrees.
            /// </summary>
            public static InternationalSystemOfUnits.Radian FromDegree(double value) => new InternationalSystemOfUnits.Radian(value * 0.017453292519943295);
        }

        public static class Second
        {
            public static InternationalSystemOfUnits.Second FromSecond(double value) => new InternationalSystemOfUnits.Second(value);
        }

        public static class Month
        {
            public static InternationalSystemOfUnits.Month FromMonth(double value) => new InternationalSystemOfUnits.Month(value);
        }

        public static class Kilogram
        {
            public static InternationalSystemOfUnits.Kilogram FromKilogram(double value) => new InternationalSystemOfUnits.Kilogram(value);
        }

        public static class KilogramPerMeter
        {
            public static InternationalSystemOfUnits.KilogramPerMeter FromKilogramPerMeter(double value) => new InternationalSystemOfUnits.KilogramPerMeter(value);

            public static double ValueInKilogramPerMeter(in InternationalSystemOfUnits.KilogramPerMeter value) => value.Value;
        }

        public static class KilogramPerCubicMeter
        {
            public static InternationalSystemOfUnits.KilogramPerCubicMeter FromKilogramPerCubicMeter(double value) => new InternationalSystemOfUnits.KilogramPerCubicMeter(value);
        }

        public static class Volt
        {
            public static InternationalSystemOfUnits.Volt FromVolt(double value) => new InternationalSystemOfUnits.Volt(value);
        }

        public static class Ampere
        {
            public static InternationalSystemOfUnits.Ampere FromAmpere(double value) => new InternationalSystemOfUnits.Ampere(value);
        }

        public static class Watt
        {
            public static InternationalSystemOfUnits.Watt FromWatt(double value) => new InternationalSystemOfUnits.Watt(value);
        }

        public static class Lumen
        {
            public static InternationalSystemOfUnits.Lumen FromLumen(double value) => new InternationalSystemOfUnits.Lumen(value);
        }

        public static class NonNegativeScalar
        {
            /// <summary>
            /// Throws ArgumentOutOfRangeException for a number outside the range of the scalar.
            /// </summary>
            public static InternationalSystemOfUnits.NonNegativeScalar CreateOrThrow(double value) => InternationalSystemOfUnits.NonNegativeScalar.CreateOrThrow(value);

            /// <summary>
            /// This is the non-throwing form: it returns false with Zero in scalar for a negative
            /// or NaN number.
            /// </summary>
            public static bool TryCreate(double value, out InternationalSystemOfUnits.NonNegativeScalar scalar) => InternationalSystemOfUnits.NonNegativeScalar.TryCreate(value, out scalar);
        }

        public static class ZeroToOneScalar
        {
            /// <summary>
            /// Throws ArgumentOutOfRangeException for a number outside the range of the scalar.
            /// </summary>
            public static InternationalSystemOfUnits.ZeroToOneScalar CreateOrThrow(double value) => InternationalSystemOfUnits.ZeroToOneScalar.CreateOrThrow(value);

            /// <summary>
            /// Returns false with Zero in scalar when the number is below 0, above 1 or NaN; 0 and
            /// 1 themselves pass.
            /// </summary>
            public static bool TryCreate(double value, out InternationalSystemOfUnits.ZeroToOneScalar scalar) => InternationalSystemOfUnits.ZeroToOneScalar.TryCreate(value, out scalar);
        }
    }
}
