/*
 * Groups the fire-proof cable line checks under one parent node, with the same localized string as
 * both Text and NameOfCheck.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.BusBuilder;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule
{
    /// <summary>
    /// Проверки, относящиеся к ОКЛ
    /// </summary>
    internal sealed class OpsFireProofChecks : CaeBaseCheck
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public OpsFireProofChecks(IAcadNet net)
            : base(net)
        {
            Text = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.ПроверкиОКЛ);
            NameOfCheck = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.ПроверкиОКЛ);

            // This child returns early unless fire-proof trace mode is on.
            AddChildCheck(new OpsFireProofCableBusCheck(net));
            AddChildCheck(new OpsFireProofPartsCodeCheck(net));
        }
    }
}
