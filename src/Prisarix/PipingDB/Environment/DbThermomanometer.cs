using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;

namespace Prisarix.PipingDB.Environment
{
    /// <summary>
    /// A thermomanometer (a gauge of temperature and pressure) of the catalogue.
    /// </summary>
    [DataType(Name = "Thermomanometer", Text = PipingDBLocalizationDictionary.TermoManometer)]
    public sealed class DbThermomanometer : DbFixture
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
