using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A water meter of the catalogue.
    /// </summary>
    [DataType(Name = "WaterGauge", Text = PipingDBLocalizationDictionary.СчетчикВоды)]
    public sealed class DbWaterGauge : DbFixture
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
