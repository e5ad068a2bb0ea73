using Prisarix.Data;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A catalogue item set into a pipe line that has a length of its own along the pipe (a fixture, a
    /// muff, a gag); the drawn 3D body takes it where the catalogue gives it.
    /// </summary>
    public abstract class DbSizedPipingDevice : DbPipingDeviceBase
    {
        /// <summary>The item's length along the pipe, mm; zero where the catalogue gives none.</summary>
        [DataFieldPrimitive(Name = "LengthDb")]
        public double LengthDb { get; set; }
    }
}
