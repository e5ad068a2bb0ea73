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

            public static double ValueInMeter(in InternationalSystemOfUnits.Meter value) => value.Value;

            public static InternationalSystemOfUnits.Meter FromMillimeter(double value) => new InternationalSystemOfUnits.Meter(value * 0.001);

            public static double ValueInMillimeter(in InternationalSystemOfUnits.Meter value) => value.Value / 0.001;
        }

        public static class SquareMeter
        {
            public static InternationalSystemOfUnits.SquareMeter FromSquareMeter(double value) => new InternationalSystemOfUnits.SquareMeter(value);

            public static double ValueInSquareMeter(in InternationalSystemOfUnits.SquareMeter value) => value.Value;

            public static InternationalSystemOfUnits.SquareMeter FromSquareMillimeter(double value) => new InternationalSystemOfUnits.SquareMeter(value * 1e-06);
        }

        public static class CubicMeter
        {
            public static InternationalSystemOfUnits.CubicMeter FromCubicMeter(double value) => new InternationalSystemOfUnits.CubicMeter(value);

            public static double ValueInCubicMeter(in InternationalSystemOfUnits.CubicMeter value) => value.Value;
        }

        public static class Radian
        {
            public static InternationalSystemOfUnits.Radian FromRadian(double value) => new InternationalSystemOfUnits.Radian(value);

            public static double ValueInRadian(in InternationalSystemOfUnits.Radian value) => value.Value;

            public static InternationalSystemOfUnits.Radian FromDegree(double value) => new InternationalSystemOfUnits.Radian(value * 0.017453292519943295);

            public static double ValueInDegree(in InternationalSystemOfUnits.Radian value) => value.Value / 0.017453292519943295;
        }

        public static class Second
        {
            public static InternationalSystemOfUnits.Second FromSecond(double value) => new InternationalSystemOfUnits.Second(value);

            public static double ValueInSecond(in InternationalSystemOfUnits.Second value) => value.Value;
        }

        public static class Month
        {
            public static InternationalSystemOfUnits.Month FromMonth(double value) => new InternationalSystemOfUnits.Month(value);

            public static double ValueInMonth(in InternationalSystemOfUnits.Month value) => value.Value;
        }

        public static class Kilogram
        {
            public static InternationalSystemOfUnits.Kilogram FromKilogram(double value) => new InternationalSystemOfUnits.Kilogram(value);

            public static double ValueInKilogram(in InternationalSystemOfUnits.Kilogram value) => value.Value;
        }

        public static class KilogramPerMeter
        {
            public static InternationalSystemOfUnits.KilogramPerMeter FromKilogramPerMeter(double value) => new InternationalSystemOfUnits.KilogramPerMeter(value);

            public static double ValueInKilogramPerMeter(in InternationalSystemOfUnits.KilogramPerMeter value) => value.Value;
        }

        public static class KilogramPerCubicMeter
        {
            public static InternationalSystemOfUnits.KilogramPerCubicMeter FromKilogramPerCubicMeter(double value) => new InternationalSystemOfUnits.KilogramPerCubicMeter(value);

            public static double ValueInKilogramPerCubicMeter(in InternationalSystemOfUnits.KilogramPerCubicMeter value) => value.Value;
        }

        public static class MeterPerSecond
        {
            public static InternationalSystemOfUnits.MeterPerSecond FromMeterPerSecond(double value) => new InternationalSystemOfUnits.MeterPerSecond(value);

            public static double ValueInMeterPerSecond(in InternationalSystemOfUnits.MeterPerSecond value) => value.Value;
        }

        public static class SquareMeterPerSecond
        {
            public static InternationalSystemOfUnits.SquareMeterPerSecond FromSquareMeterPerSecond(double value) => new InternationalSystemOfUnits.SquareMeterPerSecond(value);

            public static double ValueInSquareMeterPerSecond(in InternationalSystemOfUnits.SquareMeterPerSecond value) => value.Value;
        }

        public static class CubicMeterPerSecond
        {
            public static InternationalSystemOfUnits.CubicMeterPerSecond FromCubicMeterPerSecond(double value) => new InternationalSystemOfUnits.CubicMeterPerSecond(value);

            public static double ValueInCubicMeterPerSecond(in InternationalSystemOfUnits.CubicMeterPerSecond value) => value.Value;
        }

        public static class Pascal
        {
            public static InternationalSystemOfUnits.Pascal FromPascal(double value) => new InternationalSystemOfUnits.Pascal(value);

            public static double ValueInPascal(in InternationalSystemOfUnits.Pascal value) => value.Value;
        }

        public static class PascalPerMeter
        {
            public static InternationalSystemOfUnits.PascalPerMeter FromPascalPerMeter(double value) => new InternationalSystemOfUnits.PascalPerMeter(value);

            public static double ValueInPascalPerMeter(in InternationalSystemOfUnits.PascalPerMeter value) => value.Value;
        }

        public static class PascalSecond
        {
            public static InternationalSystemOfUnits.PascalSecond FromPascalSecond(double value) => new InternationalSystemOfUnits.PascalSecond(value);

            public static double ValueInPascalSecond(in InternationalSystemOfUnits.PascalSecond value) => value.Value;
        }

        public static class Kelvin
        {
            public static InternationalSystemOfUnits.Kelvin FromKelvin(double value) => new InternationalSystemOfUnits.Kelvin(value);

            public static double ValueInKelvin(in InternationalSystemOfUnits.Kelvin value) => value.Value;

            public static InternationalSystemOfUnits.Kelvin FromDegreeCelsius(double value) => new InternationalSystemOfUnits.Kelvin(value + 273.15);

            public static double ValueInDegreeCelsius(in InternationalSystemOfUnits.Kelvin value) => value.Value - 273.15;
        }

        public static class Volt
        {
            public static InternationalSystemOfUnits.Volt FromVolt(double value) => new InternationalSystemOfUnits.Volt(value);

            public static double ValueInVolt(in InternationalSystemOfUnits.Volt value) => value.Value;
        }

        public static class Ampere
        {
            public static InternationalSystemOfUnits.Ampere FromAmpere(double value) => new InternationalSystemOfUnits.Ampere(value);

            public static double ValueInAmpere(in InternationalSystemOfUnits.Ampere value) => value.Value;
        }

        public static class Watt
        {
            public static InternationalSystemOfUnits.Watt FromWatt(double value) => new InternationalSystemOfUnits.Watt(value);

            public static double ValueInWatt(in InternationalSystemOfUnits.Watt value) => value.Value;
        }

        public static class Ohm
        {
            public static InternationalSystemOfUnits.Ohm FromOhm(double value) => new InternationalSystemOfUnits.Ohm(value);

            public static double ValueInOhm(in InternationalSystemOfUnits.Ohm value) => value.Value;
        }

        public static class OhmPerMeter
        {
            public static InternationalSystemOfUnits.OhmPerMeter FromOhmPerMeter(double value) => new InternationalSystemOfUnits.OhmPerMeter(value);

            public static double ValueInOhmPerMeter(in InternationalSystemOfUnits.OhmPerMeter value) => value.Value;
        }

        public static class Lumen
        {
            public static InternationalSystemOfUnits.Lumen FromLumen(double value) => new InternationalSystemOfUnits.Lumen(value);

            public static double ValueInLumen(in InternationalSystemOfUnits.Lumen value) => value.Value;
        }

        public static class CandelaPerSquareMeter
        {
            public static InternationalSystemOfUnits.CandelaPerSquareMeter FromCandelaPerSquareMeter(double value) => new InternationalSystemOfUnits.CandelaPerSquareMeter(value);

            public static double ValueInCandelaPerSquareMeter(in InternationalSystemOfUnits.CandelaPerSquareMeter value) => value.Value;
        }

        public static class NonNegativeScalar
        {
            /// <summary>
            /// Throws ArgumentOutOfRangeException for a number outside the range of the scalar.
            /// </summary>
            public static InternationalSystemOfUnits.NonNegativeScalar CreateOrThrow(double value) => InternationalSystemOfUnits.NonNegativeScalar.CreateOrThrow(value);

            public static bool TryCreate(double value, out InternationalSystemOfUnits.NonNegativeScalar scalar) => InternationalSystemOfUnits.NonNegativeScalar.TryCreate(value, out scalar);
        }

        public static class ZeroToOneScalar
        {
            /// <summary>
            /// Throws ArgumentOutOfRangeException for a number outside the range of the scalar.
            /// </summary>
            public static InternationalSystemOfUnits.ZeroToOneScalar CreateOrThrow(double value) => InternationalSystemOfUnits.ZeroToOneScalar.CreateOrThrow(value);

            public static bool TryCreate(double value, out InternationalSystemOfUnits.ZeroToOneScalar scalar) => InternationalSystemOfUnits.ZeroToOneScalar.TryCreate(value, out scalar);
        }
    }
}
