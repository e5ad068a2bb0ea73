using Prisarix.Data;
using Prisarix.PipingDB.Valves;
using Prisarix.Studio.Reflection;

namespace Prisarix.Heating.DB.DbObjects
{
    /// <summary>
    /// The bypass of a heating device node: the two stubs it joins, its distance from the device and its
    /// control fitting; the fittings on the bypass are its children (<see cref="DbRadiatorFixture"/>).
    /// </summary>
    [ItemSerializable]
    public sealed class DbBypass : DbKitItem
    {
        /// <summary>The distance of the bypass from the device, mm.</summary>
        [DatabaseSerializable]
        public double LengthToRadiator { get; set; }

        /// <summary>The stub the bypass starts at.</summary>
        [DatabaseSerializable]
        public ChokeIds FirstChokeId { get; set; }

        /// <summary>The stub the bypass ends at.</summary>
        [DatabaseSerializable]
        public ChokeIds SecondChokeId { get; set; }

        /// <summary>The catalogue control fitting of the bypass, or null.</summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
        public DbFixture TapFixtureDb { get; set; }

        /// <summary>Where the control fitting stands.</summary>
        [DatabaseSerializable]
        public ChokeOnBypass TapPosition { get; set; }
    }
}
