/*
 * Context menu command CHANGE_UGO, which runs ChangeUgoCommandAction on the current selection. It
 * performs no support check of its own, and passes the selection, once it is known not to be null,
 * straight to a new action.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using static Prisarix.Common.Guard.ThrowIf;


namespace Prisarix.Acad.CadContextMenu.Commands.ChangeUgo
{
    [CadCommand.CadCommand]
    public sealed class ChangeUgoCadCommand : IChangeUgoCadCommand
    {
        /// <summary>
        /// Used only to read the current selection in Invoke.
        /// </summary>
        private readonly ICadOpenService _openService;
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IUgoTypes _ugoTypes;

        /// <summary>
        /// All three dependencies are required. The UGO component and type map are passed to each
        /// action.
        /// </summary>
        public ChangeUgoCadCommand(IUgoBaseComponent ugoBaseComponent, IUgoTypes ugoTypes, ICadOpenService openService)
        {
            Argument.IsNull(openService, nameof(openService));
            Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
            Argument.IsNull(ugoTypes, nameof(ugoTypes));

            _ugoBaseComponent = ugoBaseComponent;
            _ugoTypes = ugoTypes;
            _openService = openService;
        }

        #region ICadCommand Members

        public string Group
        {
            get { return "CONTEXT_MENU_COMMANDS"; }
        }

        public string Name
        {
            get { return "CHANGE_UGO"; }
        }

        public CadCommandTypeEnum Type
        {
            get { return CadCommandTypeEnum.ContextMenuCommand; }
        }

        public void Invoke()
        {
            // Reads only objects that are already selected.
            var objects = _openService.GetSelectedAcadObjects();

            // Throws if the service returns null, so the action always gets a list.
            Variable.IsNull(objects, nameof(objects));

            // A new action is made for each run, so no state is kept between invocations.
            var action = new ChangeUgoCommandAction(_ugoBaseComponent, _ugoTypes);
            action.Invoke(objects);
        }

        #endregion
    }
}
