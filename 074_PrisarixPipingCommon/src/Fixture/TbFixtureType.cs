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
        VibrationCompensator
    }
}
