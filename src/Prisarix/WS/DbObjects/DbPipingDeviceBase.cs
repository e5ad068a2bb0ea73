using Prisarix.CAE.Db.DbDevice;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A catalogue item set into a pipe line (a fitting or a fixture): its nominal diameter and its overall
    /// dimensions, in millimetres.
    /// </summary>
    public abstract class DbPipingDeviceBase : DbAcadDevice, IDbDeviceWithTubeDiameter
    {
        /// <summary>The nominal diameter (Ду) of the pipe the item is set into.</summary>
        [DataFieldPrimitive(Name = "Diameter", Text = PipingDBLocalizationDictionary.Диаметр_Dу)]
        public double Diameter { get; set; }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "Width")]
        public override double Width { get; set; }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "Height")]
        public override double Height { get; set; }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "Depth")]
        public override double Depth { get; set; }
    }
}
