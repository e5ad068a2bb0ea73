/*
 * Disconnect quad command for key 2, offered for switches with at least two sections.
 */
using Prisarix.Acad.Quad_commands.Commands;

namespace Prisarix.ObjectLib.ESN.Quad;

[CommonPrisarixCommandsQuadGroup]
internal sealed class DisconnectFromSecondSwitchQuadCommand : BaseDisconnectFromSwitchQuadCommand
{
    public override int KeyNumber => 2;

    public override string Name => "CW_DISCONNECT_FROM_SECOND_SWITCH";
}
