using Prisarix.Data;
using Prisarix.PipingDB.Localization;

namespace Prisarix.PipingDB.Valves
{
    /// <summary>
    /// A tap of the catalogue; an air vent (Mayevsky tap) of a heating device is one too.
    /// </summary>
    [DataType(Name = "Tap", Text = PipingDBLocalizationDictionary.Кран)]
    public sealed class DbTap : DbFixture
    {
        /// <summary>The empty record that stands for a reference that could not be read.</summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        /// <summary>The kind of the tap.</summary>
        [DataFieldPrimitive(Name = "TapType")]
        public TapType TapType { get; set; }
    }
}
