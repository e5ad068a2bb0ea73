/*
 * Quad command built on BaseCalcLightForRoomQuadCommand that only passes the injected
 * IElLightingCalcService to it.
 */
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.ObjectLib.ESN.Ifaces;

namespace Prisarix.ObjectLib.ESN.Quad;

[CommonPrisarixCommandsQuadGroup]
internal sealed class ElCalcKiForRoomQuadCommand : BaseCalcLightForRoomQuadCommand
{
    public ElCalcKiForRoomQuadCommand(IElLightingCalcService elLightingCalcService)
        : base(elLightingCalcService)
    {
    }
}
