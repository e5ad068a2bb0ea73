using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A cleanout (inspection cover) of the catalogue.
    /// </summary>
    [DataType(Name = "Cleanout", Text = PipingDBLocalizationDictionary.Крышка_ревизии)]
    public sealed class DbCleanout : DbFixture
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
