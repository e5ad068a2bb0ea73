/*
 * Context-menu command that starts group building for a selected device. Invoke reads the current
 * selection, guards against null and passes it to a new RouteWireCommandAction. That action sets
 * the wizard's SelectedDeviceId from the first object's AcId before calling GroupBuildCommand.
 * RouteWireCommandBuilder wraps this command in the menu item, and its checker accepts exactly one
 * object, but the selection here is read again at run time.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Utils;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.AddIn.CadContextMenu.RouteWire
{
    /// <summary>
    /// Context-menu command that starts the group-build wizard for the selected device.
    /// </summary>
    [CadCommand]
    public sealed class RouteWireCadCommand : IRouteWireCadCommand
    {
        [NotNull]
        private readonly IGroupBuilderWizard _groupBuilderWizard;
        [NotNull]
        private readonly ICadOpenService _openService;

        public RouteWireCadCommand([NotNull] IGroupBuilderWizard groupBuilderWizard, [NotNull] ICadOpenService openService)
        {
            Guard.ThrowIf.Argument.IsNull(openService);
            Guard.ThrowIf.Argument.IsNull(groupBuilderWizard);
            _groupBuilderWizard = groupBuilderWizard;
            _openService = openService;
        }

        public string Group
        {
            get { return "CONTEXT_MENU_COMMANDS"; }
        }

        public string Name
        {
            get { return "ROUTE_WIRE"; }
        }

        public CadCommandTypeEnum Type
        {
            get { return CadCommandTypeEnum.CmdModalPickset; }
        }

        #region ICadCommand Members

        public void Invoke()
        {
            // Null throws; the action then uses the first selected object.
            var objects = _openService.GetSelectedAcadObjects();
            Guard.ThrowIf.Variable.IsNull(objects);

            // An empty list reaches the action and ends there without touching the wizard.
            var action = new RouteWireCommandAction(_groupBuilderWizard);
            action.Invoke(objects);
        }

        #endregion
    }
}
