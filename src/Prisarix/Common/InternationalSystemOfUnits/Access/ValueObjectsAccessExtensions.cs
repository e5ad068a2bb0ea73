namespace Prisarix.Common.InternationalSystemOfUnits.Access
{
    /// <summary>
    /// The conversions of <see cref="ValueObjectsAccess"/> written as extension methods.
    /// </summary>
    public static class ValueObjectsAccessExtensions
    {
        public static InternationalSystemOfUnits.Meter FromMeter(this double value) => ValueObjectsAccess.Meter.FromMeter(value);

        public static double ValueInMeter(this in InternationalSystemOfUnits.Meter meter) => ValueObjectsAccess.Meter.ValueInMeter(meter);

        public static double ValueInRadian(this in InternationalSystemOfUnits.Radian radian) => ValueObjectsAccess.Radian.ValueInRadian(radian);

        /// <summary>
        /// True when the length is below zero, compared with no tolerance.
        /// </summary>
        public static bool LessThanZero(this in InternationalSystemOfUnits.Meter meter) => meter.Value < 0;
    }
}
