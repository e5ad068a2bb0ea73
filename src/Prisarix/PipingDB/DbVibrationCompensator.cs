using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;

namespace Prisarix.PipingDB
{
    /// <summary>
    /// A vibration (noise) compensator of the catalogue.
    /// </summary>
    [DataType(Name = "VibrationCompensator", Text = PipingDBLocalizationDictionary.КомпенсаторВиброШумовой)]
    public sealed class DbVibrationCompensator : DbFixture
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
