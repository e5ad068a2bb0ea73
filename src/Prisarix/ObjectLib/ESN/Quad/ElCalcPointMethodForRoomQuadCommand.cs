/*
 * Quad command built on BaseCalcLightForRoomQuadCommand that only passes the injected
 * IElPointMethodLightService to it.
 */
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.ObjectLib.ESN.Ifaces;

namespace Prisarix.ObjectLib.ESN.Quad;

[CommonPrisarixCommandsQuadGroup]
internal sealed class ElCalcPointMethodForRoomQuadCommand : BaseCalcLightForRoomQuadCommand
{
    public ElCalcPointMethodForRoomQuadCommand(IElPointMethodLightService elPointMethodLightService)
        : base(elPointMethodLightService)
    {
    }
}
