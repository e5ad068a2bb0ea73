/*
 * Quad-menu command that hands the selection to a MasterDeviceConnectingCommandAction, built on
 * each call around the single IMasterDeviceConnecting service captured at construction. Support
 * delegates to a new MasterDeviceConnectingCommandSupportChecker, and SupportMultipleObjects is
 * false.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.CAE.CadContextMenu.MasterDeviceConnecting;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.CAE.Quad_commands
{
    [CommonPrisarixCommandsQuadGroup]
    public sealed class MasterDeviceConnectingQuadCommand : IQuadMenuCommand
    {
        private readonly IMasterDeviceConnecting _masterDeviceConnecting;

        public MasterDeviceConnectingQuadCommand(IMasterDeviceConnecting masterDeviceConnecting)
        {
            // The service is checked with Argument.IsNull before it is stored, since every action
            // this command creates receives it.
            Argument.IsNull(masterDeviceConnecting, nameof(masterDeviceConnecting));
            _masterDeviceConnecting = masterDeviceConnecting;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            var checker = new MasterDeviceConnectingCommandSupportChecker();
            return checker.Support(objects);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            // The whole collection is passed on; choosing which object to act on is left to the
            // action.
            var action = new MasterDeviceConnectingCommandAction(_masterDeviceConnecting);
            action.Invoke(objects);
        }

        public bool SupportMultipleObjects => false;

        public string Name => "CW_CONNECTIONS_MASTER";

        public string Label => CaeProjectLocalizationDictionary.МастерПодключения.GetLocalizedString();
    }
}
