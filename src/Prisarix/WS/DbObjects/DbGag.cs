using Prisarix.Data;
using Prisarix.PipingDB.Localization;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A gag closing the end of a pipe.
    /// </summary>
    [DataType(Name = "Gag", Text = PipingDBLocalizationDictionary.Заглушка)]
    public sealed class DbGag : DbSizedPipingDevice
    {
        /// <summary>How far the end of the first branch's pipe stands back from the fitting's centre.</summary>
        [DataFieldPrimitive(Name = "GeomShift1")]
        public double GeomShift1 { get; set; }
    }
}
