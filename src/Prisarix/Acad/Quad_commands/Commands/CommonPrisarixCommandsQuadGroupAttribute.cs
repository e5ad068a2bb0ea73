/*
 * Marker attribute that places a quad menu command in the common command group.
 */
namespace Prisarix.Acad.Quad_commands.Commands
{
    public sealed class CommonPrisarixCommandsQuadGroupAttribute : QuadMenuGroupAttribute
    {
    }
}
