namespace Prisarix.PipingDB.Valves
{
    /// <summary>
    /// How the local resistance of a fixture is found for the hydraulic calculation.
    /// </summary>
    public enum LocalResistanceType
    {
        /// <summary>From the catalogue: a local resistance coefficient, or the flow at a given pressure drop.</summary>
        Computed = 0,

        /// <summary>A fixed local resistance coefficient (the kind of a fixture with no catalogue record).</summary>
        Fixed = Computed,

        /// <summary>A local resistance coefficient (КМС), under its short name.</summary>
        КМС = Computed,

        /// <summary>A regulating fixture set by hand, between its minimum and maximum Kv.</summary>
        Manual = 1,

        /// <summary>A regulating fixture whose Kv is chosen by the calculation.</summary>
        Variable = 2,

        /// <summary>Counted as an equivalent length of pipe instead of a local resistance.</summary>
        EquivalentPipeLength = 3
    }
}
