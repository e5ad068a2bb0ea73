/*
 * Groups the three shell checks, OpsShellDimensionsCheck, OpsShellCapacityCheck and
 * OpsShellUgoCheck, under one parent that does no checking of its own. The parent's Text and
 * NameOfCheck both use the same localized ShellChecks string.
 */
using Prisarix.OPS.Localization;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule
{
    /// <summary>
    /// Проверка все о составных оболочках
    /// </summary>
    public sealed class OpsShellChecks : CaeBaseCheck
    {
        /// <summary>Конструктор</summary>
        public OpsShellChecks(IAcadNet net)
            : base(net)
        {
            Text = ObjectLibOpsLocalizationDictionary.ShellChecks.GetLocalizedString();
            NameOfCheck = ObjectLibOpsLocalizationDictionary.ShellChecks.GetLocalizedString();

            AddChildCheck(new ShellChecks.OpsShellDimensionsCheck(net));
            AddChildCheck(new ShellChecks.OpsShellCapacityCheck(net));
            AddChildCheck(new ShellChecks.OpsShellUgoCheck(net));
        }
    }
}
