namespace Prisarix.Piping.Common.Fixture
{
    /// <summary>
    /// Тип оборудования расположенного в линии трубопровода
    /// </summary>
    public enum TbFixtureType
    {
        /// <summary>
        /// Values 0 to 3 are implicit, then 4 is skipped.
        /// </summary>
        None,
        Bolt,
        Cleanout,
        CleanoutEnd,
        /// <summary>
        /// HeadRegulator is pinned to 5, and every later member counts on from it. So Muff is 6 and
        /// VibrationCompensator is 20. Inserting a member here renumbers all that follow.
        /// </summary>
        HeadRegulator = 5,
        Muff,
        Sump,
        Valve,
        Tap,
        FireCock,
        Manometer,
        BranchPipe,
        WaterGauge,
        Pump,
        FireControllerFixture,
        Gag,
        DrainageHopper,
        SpecialEquipement,
        Thermometer,
        VibrationCompensator,

        /// <summary>
        /// The fixture of a heating device that is not counted: it has no catalogue row and no
        /// symbol of its own.
        /// </summary>
        Не_Учитывается,

        /// <summary>
        /// A radiator's fixture bound to no catalogue row of a known kind; it shows no symbol.
        /// </summary>
        Invalid,

        /// <summary>
        /// A radiator's fixture whose symbol is picked from the whole symbol base rather than from
        /// the symbols of one fixture kind.
        /// </summary>
        Keith,

        /// <summary>
        /// The preset three-way tap of a radiator's bypass, drawn with its own symbol.
        /// </summary>
        ThreeWayTapPreset,

        /// <summary>
        /// The air-release (Mayevsky) tap of a radiator; a tap by its symbol.
        /// </summary>
        TapMaevski,

        /// <summary>
        /// A fire-fighting controller of a compensating kind on a riser; it has no mark type.
        /// </summary>
        CompensatingFireController,

        /// <summary>
        /// A fire-fighting controller of a sprinkler system on a riser; it has no mark type.
        /// </summary>
        SprinklerFireController
    }
}
