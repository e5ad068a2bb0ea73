using Prisarix.Data;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Studio.Reflection;

namespace Prisarix.Heating.DB.DbObjects
{
    /// <summary>
    /// A fitting on a stub or on the bypass of a heating device node: its catalogue item and kind and where
    /// it stands.
    /// </summary>
    [ItemSerializable]
    public sealed class DbRadiatorFixture : DbKitItem
    {
        /// <summary>The catalogue item of the fitting, or null.</summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
        public IDbObject DbFixture { get; set; }

        /// <summary>The kind of the fitting.</summary>
        [DatabaseSerializable]
        public TbFixtureType FixtureType { get; set; }

        /// <summary>The distance of the fitting from the device, mm.</summary>
        [DatabaseSerializable]
        public double LengthToRadiator { get; set; }

        /// <summary>The place of the fitting on the bypass.</summary>
        [DatabaseSerializable]
        public int PositionOnBypass { get; set; }

        /// <summary>Whether the fitting goes into the specification.</summary>
        [DatabaseSerializable]
        public bool IsSpec { get; set; } = true;
    }
}
