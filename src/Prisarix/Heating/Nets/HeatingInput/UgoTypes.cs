namespace Prisarix.Heating.Nets.HeatingInput
{
    /// <summary>
    /// Symbol type ids of the boiler's parts.
    /// </summary>
    public static class UgoTypes
    {
        /// <summary>The boiler's outputs into the heating net (<see cref="TbBoilerOutput"/>).</summary>
        public const int ВыходыКотла = 6538;

        /// <summary>
        /// The symbol the boiler's outputs are drawn with in the building model: that of the heating
        /// net's input, as the boiler's input is drawn with that of the net's output.
        /// </summary>
        public const int КотёлВыходы = 6518;
    }
}
