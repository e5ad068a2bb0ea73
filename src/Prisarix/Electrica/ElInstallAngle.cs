namespace Prisarix.Electrica
{
    /// <summary>
    /// Installation angles of a luminaire about its optic axis, in degrees (the unit of
    /// <see cref="ElLighting.GammaAngle"/>).
    /// </summary>
    public static class ElInstallAngle
    {
        /// <summary>
        /// Along the symbol's rotation.
        /// </summary>
        public const double Angle0 = 0.0;

        /// <summary>
        /// Across the symbol's rotation.
        /// </summary>
        public const double Angle90 = 90.0;
    }
}
