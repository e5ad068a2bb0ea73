namespace Prisarix.PipingDB.IFaces
{
    /// <summary>
    /// A catalogue fixture that regulates pressure: the range of its Kv and of the pressure drop it works at.
    /// </summary>
    public interface IDbPressureRegulationFixture
    {
        /// <summary>The smallest Kv, m³/h.</summary>
        double MinKv { get; }

        /// <summary>The largest Kv, m³/h.</summary>
        double MaxKv { get; }

        /// <summary>The smallest pressure drop the fixture works at.</summary>
        double MinPreassure { get; }

        /// <summary>The largest pressure drop the fixture works at.</summary>
        double MaxPreassure { get; }
    }
}
