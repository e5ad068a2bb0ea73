/*
 * Quad menu entry that opens the control cable master for a selected object. Support asks a
 * ShowControlMasterCommandSupportChecker whether the selection qualifies. Invoke builds a
 * ShowControlMasterCommandAction on the injected master and passes it the selection. The injected
 * master is the only state kept between calls.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.Electrica.AddIn.CadContextMenu.ShowControlMaster;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.Electrica.AddIn.Quad_commands
{
    [CommonPrisarixCommandsQuadGroup]
    public sealed class ShowControlMasterQuadCommand : IQuadMenuCommand
    {
        private readonly IScsControlCableMaster _controlCableMaster;

        public ShowControlMasterQuadCommand(IScsControlCableMaster controlCableMaster)
        {
            Guard.ThrowIf.Argument.IsNull(controlCableMaster, nameof(controlCableMaster));
            _controlCableMaster = controlCableMaster;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // The checker is built without the master, so support is decided from the selection
            // alone.
            var supportChecker = new ShowControlMasterCommandSupportChecker();
            return supportChecker.Support(objects);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            // The action receives the master and the same selection that passed Support.
            var commandAction = new ShowControlMasterCommandAction(_controlCableMaster);
            commandAction.Invoke(objects);
        }

        public string Name => "CW_QUAD_SHOW_CONTROL_MASTER";

        public string Label => WireCommonLocalizationDictionary.T_QUAD_MENU_SHOW_CONTROL_MASTER.GetLocalizedString();

        /// <summary>
        /// Only a single selected object is accepted.
        /// </summary>
        public bool SupportMultipleObjects => false;
    }
}
