using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A fixture of the fire-fighting line of the catalogue.
    /// </summary>
    [DataType(Name = "FireControllerFixture", Text = PipingDBLocalizationDictionary.Арматура_пожаротушения)]
    public sealed class DbFireControllerFixture : DbFixture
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
