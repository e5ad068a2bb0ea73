/*
 * Groups the power supply checks under one parent node. The constructor uses the same localized
 * string for Text and NameOfCheck and registers six child checks built on the same net. The class
 * has no Check override of its own.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.CheckModule.PoEChecks;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule
{
    /// <summary>
    /// Проверки, относящиеся к электрике
    /// </summary>
    internal sealed class OpsElectricCheck : CaeBaseCheck
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public OpsElectricCheck(IAcadNet net)
            : base(net)
        {
            Text = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.ПроверкиЭлектропитания);
            NameOfCheck = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.ПроверкиЭлектропитания);

            AddChildCheck(new OpsReservePowerSupplyCapacityCheck(net));
            AddChildCheck(new OpsReservePowerSupplyCurrentCheck(net));
            AddChildCheck(new OpsBusCurrentCheck(net));
            AddChildCheck(new OpsSupplyCheck(net));
            AddChildCheck(new OpsPoeCheck(net));

            // The battery test is added last, after the five supply, current and PoE checks.
            AddChildCheck(new OpsSetBatteryTest(net));
        }
    }
}
