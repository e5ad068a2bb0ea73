/*
 * Disconnect quad command for key 3, offered for switches with at least three sections.
 */
using Prisarix.Acad.Quad_commands.Commands;

namespace Prisarix.ObjectLib.ESN.Quad;

[CommonPrisarixCommandsQuadGroup]
internal sealed class DisconnectFromThirdSwitchQuadCommand : BaseDisconnectFromSwitchQuadCommand
{
    public override int KeyNumber => 3;

    public override string Name => "CW_DISCONNECT_FROM_THIRD_SWITCH";
}
