/*
 * A modal toolbar command whose only state is the injected room order service; each invocation
 * makes one call to that service and does nothing else.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Common.Guard;

namespace Prisarix.SCS.AddIn.CadCommand
{
    /// <summary>
    /// Lets the user choose how workplaces are ordered within rooms, through the room order
    /// service.
    /// </summary>
    [CadCommand]
    public sealed class SetRoomWpOrder : ICadCommand
    {
        private readonly IScsWpRoomOrderService _scsWpRoomOrderService;

        public SetRoomWpOrder(IScsWpRoomOrderService scsWpRoomOrderService)
        {
            // Rejecting null here is what lets Invoke call the service without a check of its own.
            Guard.ThrowIf.Argument.IsNull(scsWpRoomOrderService, nameof(scsWpRoomOrderService));

            _scsWpRoomOrderService = scsWpRoomOrderService;
        }

        public string Group => "CWP_SCS_TOOLBAR_CMDS";

        public string Name => "SCS_ROOM_WP_ORDER";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

        public void Invoke()
        {
            _scsWpRoomOrderService.SelectWpOrderByUser();
        }
    }
}
