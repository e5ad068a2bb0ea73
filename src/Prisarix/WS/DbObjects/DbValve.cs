using Prisarix.Data;
using Prisarix.PipingDB.IFaces;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A valve of the catalogue; a balancing valve works within its range of Kv and of pressure drop.
    /// </summary>
    [DataType(Name = "Valve", Text = PipingDBLocalizationDictionary.ЗапорнаяАрматура)]
    public sealed class DbValve : DbFixture, IDbPressureRegulationFixture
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
