/*
 * Groups the pipe database checks under one heading. The constructor sets the heading texts and
 * registers two child checks on the same net: the pressure loss table check first and then the
 * local resistance table check. The class has no Check logic of its own.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Checks
{
    internal sealed class HtPipeDbChecks : CaeBaseCheck
    {
        #region Конструкторы

        public HtPipeDbChecks(IAcadNet net)
            : base(net)
        {
            Text = HtAddinLocalizationDictionary.Трубопроводы.GetLocalizedString();
            NameOfCheck = HtAddinLocalizationDictionary.ПроверкаТрубопроводов.GetLocalizedString();

            AddChildCheck(new PreassureLossTablesSetInPipeDbCheck(net));
            AddChildCheck(new LocalResistanceTablesSetInPipeDbCheck(net));
        }

        #endregion
    }
}
