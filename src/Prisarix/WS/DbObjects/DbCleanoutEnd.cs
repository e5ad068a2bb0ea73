using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A cleanout closing the end of a pipe (a collector cover) of the catalogue.
    /// </summary>
    [DataType(Name = "CleanoutEnd", Text = PipingDBLocalizationDictionary.Крышка_коллектора)]
    public sealed class DbCleanoutEnd : DbFixture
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
