/*
 * Disconnect quad command for key 1, offered for switches with at least one section.
 */
using Prisarix.Acad.Quad_commands.Commands;

namespace Prisarix.ObjectLib.ESN.Quad;

[CommonPrisarixCommandsQuadGroup]
internal sealed class DisconnectFromFirstSwitchQuadCommand : BaseDisconnectFromSwitchQuadCommand
{
    public override int KeyNumber => 1;

    public override string Name => "CW_DISCONNECT_FROM_FIRST_SWITCH";
}
