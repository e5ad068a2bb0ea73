using Prisarix.Data;
using Prisarix.PipingDB.Localization;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A tee joining three pipes.
    /// </summary>
    [DataType(Name = "Tee", Text = PipingDBLocalizationDictionary.Тройник)]
    public sealed class DbTee : DbPipingDeviceBase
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
    }
}
