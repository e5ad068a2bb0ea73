/*
 * Opens the cable grooming wizard from the context menu. Invoke fetches the current selection from
 * the open service, rejects a null list and hands it to a new GroomingCommandAction. That action
 * shows the wizard only when the first object is an IScsWireTraceSegment and otherwise returns
 * quietly. Group, Name and Type are constant identifiers.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Utils;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.AddIn.CadContextMenu.Grooming
{
    /// <summary>
    /// Opens the cable grooming wizard; the attribute limits invoking it to the project plan.
    /// </summary>
    [CadCommand]
    [CAE.CadCommand.InvokeOnlyOnProjectPlan]
    public sealed class GroomingCadCommand : IGroomingCadCommand
    {
        [NotNull]
        private readonly IElGroomCableShowWizardService _showWizardService;
        [NotNull]
        private readonly ICadOpenService _openService;

        /// <summary>
        /// Both services are checked for null before either field is assigned, so a failed guard
        /// throws before the command stores anything.
        /// </summary>
        public GroomingCadCommand([NotNull] IElGroomCableShowWizardService showWizardService, [NotNull] ICadOpenService openService)
        {
            Guard.ThrowIf.Argument.IsNull(openService);
            Guard.ThrowIf.Argument.IsNull(showWizardService);

            _showWizardService = showWizardService;
            _openService = openService;
        }

        public string Group
        {
            get { return "CONTEXT_MENU_COMMANDS"; }
        }

        public string Name
        {
            get { return "GROOMING"; }
        }

        public CadCommandTypeEnum Type
        {
            get { return CadCommandTypeEnum.CmdModalPickset; }
        }

        #region ICadCommand Members

        /// <summary>
        /// The selection is read at invoke time; null throws here.
        /// </summary>
        public void Invoke()
        {
            var objects = _openService.GetSelectedAcadObjects();
            Guard.ThrowIf.Variable.IsNull(objects);

            // Only the wizard service goes to the action. The open service is used solely here to
            // read the selection, and with several objects selected only the first can reach the
            // wizard.
            var action = new GroomingCommandAction(_showWizardService);
            action.Invoke(objects);
        }

        #endregion
    }
}
