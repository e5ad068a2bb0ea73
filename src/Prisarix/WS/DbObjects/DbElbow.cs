using Prisarix.Data;
using Prisarix.PipingDB.Localization;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// An elbow joining two pipes at an angle.
    /// </summary>
    [DataType(Name = "Elbow", Text = PipingDBLocalizationDictionary.Отвод)]
    public sealed class DbElbow : DbPipingDeviceBase
    {
        /// <summary>How far the end of the first branch's pipe stands back from the fitting's centre.</summary>
        [DataFieldPrimitive(Name = "GeomShift1")]
        public double GeomShift1 { get; set; }

        /// <summary>How far the end of the second branch's pipe stands back from the fitting's centre.</summary>
        [DataFieldPrimitive(Name = "GeomShift2")]
        public double GeomShift2 { get; set; }
    }
}
