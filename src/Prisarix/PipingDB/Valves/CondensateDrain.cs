using Prisarix.Data;
using Prisarix.PipingDB.Localization;

namespace Prisarix.PipingDB.Valves
{
    /// <summary>
    /// A condensate drain tap of the catalogue.
    /// </summary>
    [DataType(Name = "CondensateDrain", Text = PipingDBLocalizationDictionary.Кран_конденсатоотводчика)]
    public sealed class CondensateDrain : DbFixture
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
