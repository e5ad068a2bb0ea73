/*
 * Reports top-level boards whose building type is left unset, and runs only when the project's
 * power calculation mode is Normal. Each IShell that is not a sub-board is tested as an
 * ElComplexBoard and as an ElBaseBoard. A board whose BuildingT11 equals NOT_SET gets one error
 * naming it; every other shell counts as a success.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Calc.Enums;
using Prisarix.Electrica.Localization;
using Prisarix.SP130;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Electrica.CheckService;

/// <summary>
/// Проверка установки поля типа здания у ЩР
/// </summary>
internal sealed class ElCheckTypeOfBuilding : CaeBaseCheck
{
    private readonly IProjectSettingService _projectSettingService;

    public ElCheckTypeOfBuilding(IAcadNet net) : base(net)
    {
        Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCoreLocalizationDictionary
            .УстановкаТипаЗданияРУ);
        NameOfCheck = LocalizationManagerExtension.GetLocalizedString(
            ElectricaCoreLocalizationDictionary.ПроверкаУстановкиТипаЗданияРУ);
        // The settings service is resolved once, at construction, and read again on each Check
        // run.
        _projectSettingService = CwPlatform.ResolveNotNull<IProjectSettingService>();
    }

    protected override void Check()
    {
        // In any other power calculation mode nothing is checked and both counters stay untouched.
        if (_projectSettingService.ProjectSettings.ProjectMode.PowerCalcMode != PowerCalcModeEnum.Normal)
        {
            return;
        }

        foreach (IShell shell in AcadNet.GetNodes<IShell>())
        {
            // Sub-boards are skipped and not counted.
            if (shell.IsSubBoard) continue;

            IAcadObject? badObj = null;

            var cc = shell as ElComplexBoard;
            if (cc != null && cc.BuildingT11 == SpBuildingT11.NOT_SET) badObj = cc;

            var bb = shell as ElBaseBoard;
            if (bb != null && bb.BuildingT11 == SpBuildingT11.NOT_SET) badObj = bb;

            // A shell that is neither board type leaves badObj null and is counted as a success.
            if (badObj != null)
            {
                CaeCheckErrorObj errorCao =
                    new CaeCheckErrorObj(string.Format(
                        ElectricaCoreLocalizationDictionary.УСборкиШин__0__ТипЗдания_НеУстановлен.GetLocalizedString(),
                        badObj.TitleName));
                errorCao.AddErrorObj(badObj);
                ErrorList.Add(errorCao);
                CountErrorObject++;
            }
            else
                CountSuccObject++;
        }
    }
}
