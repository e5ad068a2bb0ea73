/*
 * A modal command, CW_CALC_LIGHT in the CWP_EL_TOOLBAR_CMDS group, that carries the
 * InvokeOnlyOnOpenPlan attribute and opens the building model wizard through the injected
 * IBuildingModelService.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.CadCommand;
using Prisarix.Piping.Common.Module;
using System;

namespace Prisarix.Electrica.AddIn.CadCommand {
    /// <summary>
    /// Команда "Построения карты освещенностей"
    /// </summary>
    [CadCommand]
    [InvokeOnlyOnOpenPlan]
    public sealed class CalcLight : ICadCommand {

        private readonly IBuildingModelService _buildingModelService;

        #region ICadCommand

        public CalcLight(IBuildingModelService buildingModelService) {
            _buildingModelService = buildingModelService;
        }

        public string Group => "CWP_EL_TOOLBAR_CMDS";

        public string Name => "CW_CALC_LIGHT";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

        public void Invoke() {
            // Invoke adds no checks of its own; everything after the command starts happens inside
            // the wizard.
            _buildingModelService.ShowBuildingModelWizard();
        }

        #endregion ICadCommand
    }
}
