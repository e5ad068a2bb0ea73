using Prisarix.CAE.Db.DbDevice;
using Prisarix.Data;
using Prisarix.Heating.DB.Localization;

namespace Prisarix.Heating.DbObjects
{
    /// <summary>
    /// A heating boiler of the catalogue: its overall size and the distance between its feed and return
    /// stubs, in millimetres.
    /// </summary>
    [DataType(Name = "HeatingBoiler", Text = HtDbLocalizationDictionary.BoilerName)]
    public sealed class DbHeatingBoiler : DbAcadDevice
    {
        /// <summary>The empty boiler that stands for a reference that could not be read.</summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "Width")]
        public override double Width { get; set; }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "Height")]
        public override double Height { get; set; }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "Depth")]
        public override double Depth { get; set; }

        /// <summary>The distance between the feed and the return stubs.</summary>
        [DataFieldPrimitive(Name = "DistanceBetweenTubes")]
        public double DistanceBetweenTubes { get; set; }
    }
}
