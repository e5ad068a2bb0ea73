/*
 * Quad menu entry for routing wires. Support checks the selection with a
 * RouteWireCommandSupportChecker. Invoke builds a RouteWireCommandAction around the group builder
 * wizard and passes it the selection. The checker and the action are created anew on each call.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.Electrica.AddIn.CadContextMenu.RouteWire;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.AddIn.Quad_commands
{
    [CommonPrisarixCommandsQuadGroup]
    public sealed class RouteWireQuadCommand : IQuadMenuCommand
    {
        private readonly IGroupBuilderWizard _groupBuilderWizard;

        public RouteWireQuadCommand(IGroupBuilderWizard groupBuilderWizard)
        {
            Guard.ThrowIf.Argument.IsNull(groupBuilderWizard, nameof(groupBuilderWizard));
            _groupBuilderWizard = groupBuilderWizard;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // The checker takes no dependencies, so support depends on the selection alone.
            var supportChecker = new RouteWireCommandSupportChecker();
            return supportChecker.Support(objects);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            // The wizard is the only service the routing action receives.
            var commandAction = new RouteWireCommandAction(_groupBuilderWizard);
            commandAction.Invoke(objects);
        }

        public string Name => "CW_QUAD_ROUTE_WIRE";
        public string Label => WireCommonLocalizationDictionary.T_QUAD_MENU_ROUTLE_WIRE.GetLocalizedString();
        /// <summary>
        /// Only a single selected object is accepted.
        /// </summary>
        public bool SupportMultipleObjects => false;
    }
}
