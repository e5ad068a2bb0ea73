namespace Prisarix;

/// <summary>
/// <c>double.IsFinite</c>, which .NET Framework 4.8 lacks, for code of the Prisarix namespaces.
/// </summary>
public static class DoubleFiniteness
{
    extension(double)
    {
        /// <summary>Whether <paramref name="value"/> is neither NaN nor an infinity.</summary>
        public static bool IsFinite(double value) => !double.IsNaN(value) && !double.IsInfinity(value);
    }
}
