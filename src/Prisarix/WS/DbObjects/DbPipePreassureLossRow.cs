using Prisarix.Data;
using Prisarix.Studio.Reflection;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A row of a pipe series' friction loss table (<see cref="DbPipePreassureLoss"/>): for a nominal
    /// diameter, a coolant temperature and a coolant flow, the friction loss per metre and the velocity.
    /// </summary>
    [ItemSerializable]
    public sealed class DbPipePreassureLossRow : DbKitItem
    {
        /// <summary>The nominal diameter (Ду) of the pipes the row is for, mm.</summary>
        [DatabaseSerializable]
        public double Diameter { get; set; }

        /// <summary>The coolant temperature, °C.</summary>
        [DatabaseSerializable]
        public double Temperature { get; set; }

        /// <summary>The coolant flow, kg/h.</summary>
        [DatabaseSerializable]
        public double CoolantFlow { get; set; }

        /// <summary>The friction loss, Pa per metre.</summary>
        [DatabaseSerializable]
        public double PreassureLoss { get; set; }

        /// <summary>The coolant velocity, m/s.</summary>
        [DatabaseSerializable]
        public double Velocity { get; set; }
    }
}
