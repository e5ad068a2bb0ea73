using Prisarix.Data;
using Prisarix.PipingDB.Localization;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A cross joining four pipes in two planes.
    /// </summary>
    [DataType(Name = "CrossBiplanar", Text = PipingDBLocalizationDictionary.ДвойнойКрестВПлоскости)]
    public sealed class DbCrossBiplanar : DbPipingDeviceBase
    {
        /// <summary>How far the end of the first branch's pipe stands back from the fitting's centre.</summary>
        [DataFieldPrimitive(Name = "GeomShift1")]
        public double GeomShift1 { get; set; }

        /// <summary>How far the end of the second branch's pipe stands back from the fitting's centre.</summary>
        [DataFieldPrimitive(Name = "GeomShift2")]
        public double GeomShift2 { get; set; }

        /// <summary>How far the end of the third branch's pipe stands back from the fitting's centre.</summary>
        [DataFieldPrimitive(Name = "GeomShift3")]
        public double GeomShift3 { get; set; }

        /// <summary>How far the end of the fourth branch's pipe stands back from the fitting's centre.</summary>
        [DataFieldPrimitive(Name = "GeomShift4")]
        public double GeomShift4 { get; set; }
    }
}
