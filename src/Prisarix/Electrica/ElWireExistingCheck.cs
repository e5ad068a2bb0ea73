using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Проверка существования параметров кабеля в одном из справочников программы (Кабель привязан к базе данных)
    /// </summary>
    public sealed class ElWireExistingCheck : ElCalcCheck
    {
        /// <summary>
        /// The name is supplied by the caller rather than taken from the dictionary, so each use
        /// site decides how the check is labelled.
        /// </summary>
        public ElWireExistingCheck(string checkName)
            : base()
        {
            CheckName = checkName;
            CheckDescription = ElectricaCalcLocalizationDictionary.ПроверкаПривязкиКабелейКБазеДанных.GetLocalizedString();
        }

        /// <summary>
        /// Признак наличия кабеля в базе данных
        /// </summary>
        public bool IsWireExist { get; set; }

        /// <inheritdoc />
        public override void Check()
        {
            // The result only mirrors the flag, so it must be set before Check is called. The
            // default false makes a new check invalid.
            IsValid = IsWireExist;
        }
    }
}
