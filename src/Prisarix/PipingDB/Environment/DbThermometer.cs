using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;

namespace Prisarix.PipingDB.Environment
{
    /// <summary>
    /// A thermometer of the catalogue.
    /// </summary>
    [DataType(Name = "Thermometer", Text = PipingDBLocalizationDictionary.Термометр)]
    public sealed class DbThermometer : DbFixture
    {
        /// <summary>The empty record that stands for a reference that could not be read.</summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
    }
}
