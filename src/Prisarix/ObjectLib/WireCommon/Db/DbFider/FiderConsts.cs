namespace Prisarix.ObjectLib.WireCommon.Db.DbFider
{
    /// <summary>
    ///     Phase-count constants of feeders and consumers. The stored phase-count values are not
    ///     counts (see <see cref="PhaseCountEnum"/>): the second stored value is the three-phase one.
    /// </summary>
    public static class FiderConsts
    {
        /// <summary>
        ///     Single-phase feeder (phase voltage, 220 V).
        /// </summary>
        public const PhaseCountEnum PhaseCount1F = PhaseCountEnum.ONE;

        /// <summary>
        ///     The second stored phase count: three-phase feeder (line voltage, 380 V).
        /// </summary>
        public const PhaseCountEnum PhaseCount2F = PhaseCountEnum.THREE;

        /// <summary>
        ///     Three phases with protective earth: the phase count of a consumer (engine, heater)
        ///     whose equipment is not chosen yet, as the engine table's default.
        /// </summary>
        public const PhaseCountEnum p2PE = PhaseCountEnum.THREE;
    }
}
