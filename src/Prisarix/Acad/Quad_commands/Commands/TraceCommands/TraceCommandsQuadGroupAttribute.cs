/*
 * Marker attribute that assigns a quad menu command to the trace commands group.
 */
namespace Prisarix.Acad.Quad_commands.Commands.TraceCommands
{
    public sealed class TraceCommandsQuadGroupAttribute : QuadMenuGroupAttribute
    {
    }
}
