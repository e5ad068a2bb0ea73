using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;

namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// The kind of the catalogue fixture a fixture joint is made with, one a fixture record type. The joint
    /// configuration sorts fixture kinds after the fitting kinds in the order of their values.
    /// </summary>
    public enum PipeFixtureType
    {
        /// <summary>A shut-off valve.</summary>
        [EnumValue(PipingDBLocalizationDictionary.ЗапорнаяАрматура)]
        Valve = 0,

        /// <summary>A tap.</summary>
        [EnumValue(PipingDBLocalizationDictionary.Кран)]
        Tap = 1,

        /// <summary>A gate valve.</summary>
        [EnumValue(PipingDBLocalizationDictionary.Задвижка)]
        Bolt = 2,

        /// <summary>A pressure (head) regulator.</summary>
        [EnumValue(PipingDBLocalizationDictionary.Висячий_регулятор)]
        HeadRegulator = 3,

        /// <summary>A fire-fighting fixture.</summary>
        [EnumValue(PipingDBLocalizationDictionary.Арматура_пожаротушения)]
        FireControllerFixture = 4,

        /// <summary>A water meter.</summary>
        [EnumValue(PipingDBLocalizationDictionary.СчетчикВоды)]
        WaterGauge = 5,

        /// <summary>A vibration and noise compensator.</summary>
        [EnumValue(PipingDBLocalizationDictionary.КомпенсаторВиброШумовой)]
        VibrationCompensator = 6,

        /// <summary>A sump (funnel).</summary>
        [EnumValue(PipingDBLocalizationDictionary.Воронка)]
        Sump = 7,

        /// <summary>An inspection cleanout.</summary>
        [EnumValue(PipingDBLocalizationDictionary.Крышка_ревизии)]
        Cleanout = 8,

        /// <summary>An end cleanout.</summary>
        [EnumValue(PipingDBLocalizationDictionary.Крышка_коллектора)]
        CleanoutEnd = 9,

        /// <summary>A manometer.</summary>
        [EnumValue(PipingDBLocalizationDictionary.Манометр)]
        Manometer = 10,

        /// <summary>A thermometer.</summary>
        [EnumValue(PipingDBLocalizationDictionary.Термометр)]
        Thermometer = 11,

        /// <summary>Mechanical (special) equipment.</summary>
        [EnumValue(PipingDBLocalizationDictionary.MechanicalEquipment)]
        SpecialEquipement = 12
    }
}
