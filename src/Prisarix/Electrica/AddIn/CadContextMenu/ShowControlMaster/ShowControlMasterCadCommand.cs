/*
 * Context-menu command that opens the control-cable master. Invoke reads the current selection
 * through the open service, guards against null and hands the list to a new
 * ShowControlMasterCommandAction. That action calls ShowControlCableMater with the AcId of the
 * first object, or does nothing for an empty list. Group, Name and Type are constant identifiers.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.AddIn.CadContextMenu.ShowControlMaster
{
    /// <summary>
    /// Context-menu command that opens the control-cable master for the selected object.
    /// </summary>
    [CadCommand]
    public sealed class ShowControlMasterCadCommand : IShowControlMasterCadCommand
    {
        [NotNull]
        private readonly IScsControlCableMaster _controlCableMaster;
        [NotNull]
        private readonly ICadOpenService _openService;

        /// <summary>
        /// Either null argument throws before any field is set; the checks run in reverse parameter
        /// order.
        /// </summary>
        public ShowControlMasterCadCommand([NotNull] IScsControlCableMaster controlCableMaster, [NotNull] ICadOpenService openService)
        {
            Guard.ThrowIf.Argument.IsNull(openService);
            Guard.ThrowIf.Argument.IsNull(controlCableMaster);
            _controlCableMaster = controlCableMaster;
            _openService = openService;
        }

        public string Group
        {
            get { return "CONTEXT_MENU_COMMANDS"; }
        }

        public string Name
        {
            get { return "SHOW_CONTROL_MASTER"; }
        }

        public CadCommandTypeEnum Type
        {
            get { return CadCommandTypeEnum.CmdModalPickset; }
        }

        #region ICadCommand Members

        public void Invoke()
        {
            // The selection is read at invoke time; null throws, an empty list is handled by the
            // action.
            var objects = _openService.GetSelectedAcadObjects();
            Guard.ThrowIf.Variable.IsNull(objects);

            // Only the master service goes to the action. With several objects selected, all but
            // the first are ignored, so the master opens for one object per invocation.
            var action = new ShowControlMasterCommandAction(_controlCableMaster);
            action.Invoke(objects);
        }

        #endregion
    }
}
