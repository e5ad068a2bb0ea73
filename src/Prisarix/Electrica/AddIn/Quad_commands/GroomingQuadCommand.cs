/*
 * Quad menu entry that opens the cable grooming wizard. Support uses the shared
 * GroomingCommandsSupportChecker. Invoke builds a GroomingCommandAction on the wizard service and
 * passes it the selection. Both the checker and the action are rebuilt on every call.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.Electrica.AddIn.CadContextMenu.Grooming;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.AddIn.Quad_commands
{
    [CommonPrisarixCommandsQuadGroup]
    public sealed class GroomingQuadCommand : IQuadMenuCommand
    {
        private readonly IElGroomCableShowWizardService _showWizardService;

        public GroomingQuadCommand(IElGroomCableShowWizardService showWizardService)
        {
            Guard.ThrowIf.Argument.IsNull(showWizardService, nameof(showWizardService));
            _showWizardService = showWizardService;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // This is the same checker the copy-grooming entry uses, so both entries are offered
            // for the same selections.
            var supportChecker = new GroomingCommandsSupportChecker();
            return supportChecker.Support(objects);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            // The wizard service is handed to the action, which works on the selected objects.
            var commandAction = new GroomingCommandAction(_showWizardService);
            commandAction.Invoke(objects);
        }

        public string Name => "CW_QUAD_GROOMING";
        public string Label => WireCommonLocalizationDictionary.T_CW_QUAD_MENU_GROOMING.GetLocalizedString();
        /// <summary>
        /// Only a single selected object is accepted.
        /// </summary>
        public bool SupportMultipleObjects => false;
    }
}
