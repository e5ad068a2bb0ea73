namespace Prisarix.PipingDB.Valves
{
    /// <summary>
    /// How a computed local resistance is given in the catalogue.
    /// </summary>
    public enum LocalResistanceSetupType
    {
        /// <summary>As the local resistance coefficient itself.</summary>
        Coefficient = 0,

        /// <summary>As the flow (Kvs, m³/h) at a pressure drop of one bar.</summary>
        DifferencePressure = 1
    }
}
