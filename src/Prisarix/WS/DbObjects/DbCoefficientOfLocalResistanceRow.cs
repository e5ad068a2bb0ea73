using Prisarix.Data;
using Prisarix.Studio.Reflection;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A row of a local resistance table (<see cref="DbCoefficientOfLocalResistance"/>): the coefficient of
    /// one kind of junction for pipes of one nominal diameter.
    /// </summary>
    [ItemSerializable]
    public sealed class DbCoefficientOfLocalResistanceRow : DbKitItem
    {
        /// <summary>The name of the kind of junction (as the calculation names it).</summary>
        [DatabaseSerializable]
        public string ConnectionType { get; set; } = string.Empty;

        /// <summary>The nominal diameter (Ду) of the pipes the row is for, mm.</summary>
        [DatabaseSerializable]
        public double Diameter { get; set; }

        /// <summary>The local resistance coefficient ζ.</summary>
        [DatabaseSerializable]
        public double Coefficient { get; set; }
    }
}
