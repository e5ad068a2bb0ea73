namespace Prisarix;

/// <summary>
/// <c>float.IsFinite</c>, which .NET Framework 4.8 lacks, for code of the Prisarix namespaces
/// (the <see cref="double"/> one is <see cref="DoubleFiniteness"/>).
/// </summary>
public static class SingleFiniteness
{
    extension(float)
    {
        /// <summary>Whether <paramref name="value"/> is neither NaN nor an infinity.</summary>
        public static bool IsFinite(float value) => !float.IsNaN(value) && !float.IsInfinity(value);
    }
}
