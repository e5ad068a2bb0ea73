using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;

namespace Prisarix.PipingDB.Environment
{
    /// <summary>
    /// Special equipment of the catalogue set into a pipe line (a meter, a filter and the like): a fixture
    /// that the drawing shows and the bill of materials counts, with no joint of its own.
    /// </summary>
    [DataType(Name = "SpecialEquipement", Text = PipingDBLocalizationDictionary.MechanicalEquipment)]
    public sealed class DbSpecialEquipement : DbFixture
    {
        /// <summary>The empty record that stands for a reference that could not be read.</summary>
        public static IDbObject EmptyObjectRef { get; private set; }

        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjectRef = emptyObject;
        }
    }
}
