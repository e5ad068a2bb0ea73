using Prisarix.Data;
using Prisarix.Studio.Reflection;

namespace Prisarix.Heating.DB.DbObjects
{
    /// <summary>
    /// A stub of a heating device node: which stub it is, whether the device has it and where it stands,
    /// in millimetres; the fittings on the stub are its children (<see cref="DbRadiatorFixture"/>).
    /// </summary>
    [ItemSerializable]
    public sealed class DbChoke : DbKitItem
    {
        /// <summary>Which stub of the device this is.</summary>
        [DatabaseSerializable]
        public ChokeIds ChokeId { get; set; }

        /// <summary>Whether the device has the stub.</summary>
        [DatabaseSerializable]
        public bool IsPresent { get; set; }

        /// <summary>The height of the stub above the device's bottom.</summary>
        [DatabaseSerializable]
        public double LengthFromBottom { get; set; }

        /// <summary>The shift of the stub along the device's depth.</summary>
        [DatabaseSerializable]
        public double DepthShift { get; set; }

        /// <summary>The distance of the stub from the device's left edge.</summary>
        [DatabaseSerializable]
        public double LengthFromLeft { get; set; }
    }
}
