using System;
using System.Collections.Generic;
using Prisarix.PipingDB.Environment;
using Prisarix.PipingDB.Valves;
using Prisarix.WS.DbObjects;

namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// Maps the catalogue fixture record types to the fixture kinds of the joints.
    /// </summary>
    public static class PipeFixtureTypeHelper
    {
        private static readonly Dictionary<Type, PipeFixtureType> FixtureTypes = new Dictionary<Type, PipeFixtureType>
        {
            { typeof(DbValve), PipeFixtureType.Valve },
            { typeof(DbTap), PipeFixtureType.Tap },
            { typeof(DbBolt), PipeFixtureType.Bolt },
            { typeof(DbHeadRegulator), PipeFixtureType.HeadRegulator },
            { typeof(DbFireControllerFixture), PipeFixtureType.FireControllerFixture },
            { typeof(DbWaterGauge), PipeFixtureType.WaterGauge },
            { typeof(DbVibrationCompensator), PipeFixtureType.VibrationCompensator },
            { typeof(DbSump), PipeFixtureType.Sump },
            { typeof(DbCleanout), PipeFixtureType.Cleanout },
            { typeof(DbCleanoutEnd), PipeFixtureType.CleanoutEnd },
            { typeof(DbManometer), PipeFixtureType.Manometer },
            { typeof(DbThermometer), PipeFixtureType.Thermometer },
            { typeof(DbSpecialEquipement), PipeFixtureType.SpecialEquipement },
        };

        /// <summary>
        /// Whether records of the type make fixture joints.
        /// </summary>
        public static bool IsSupport(Type dbType) => dbType != null && FixtureTypes.ContainsKey(dbType);

        /// <summary>
        /// The fixture kind of a record type; throws for a type that makes no fixture joint (see
        /// <see cref="IsSupport"/>).
        /// </summary>
        public static PipeFixtureType Convert(this Type dbType)
        {
            if (dbType == null)
                throw new ArgumentNullException(nameof(dbType));
            if (!FixtureTypes.TryGetValue(dbType, out var fixtureType))
                throw new ArgumentOutOfRangeException(nameof(dbType), dbType.FullName, "The record type makes no fixture joint.");
            return fixtureType;
        }
    }
}
