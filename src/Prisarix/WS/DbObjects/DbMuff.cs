using Prisarix.Data;
using Prisarix.PipingDB.Localization;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A muff (reducer) joining two pipes of one line, possibly of two sizes.
    /// </summary>
    [DataType(Name = "Muff", Text = PipingDBLocalizationDictionary.Муфта)]
    public sealed class DbMuff : DbSizedPipingDevice
    {
        /// <summary>How far the end of the first branch's pipe stands back from the fitting's centre.</summary>
        [DataFieldPrimitive(Name = "GeomShift1")]
        public double GeomShift1 { get; set; }

        /// <summary>How far the end of the second branch's pipe stands back from the fitting's centre.</summary>
        [DataFieldPrimitive(Name = "GeomShift2")]
        public double GeomShift2 { get; set; }

        /// <summary>The outer diameter of the muff's first end.</summary>
        [DataFieldPrimitive(Name = "DiameterOut1")]
        public double DiameterOut1 { get; set; }

        /// <summary>The outer diameter of the muff's second end.</summary>
        [DataFieldPrimitive(Name = "DiameterOut2")]
        public double DiameterOut2 { get; set; }
    }
}
