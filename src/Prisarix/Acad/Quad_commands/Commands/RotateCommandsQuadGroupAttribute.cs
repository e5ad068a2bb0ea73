/*
 * Marker attribute that assigns a quad menu command to the rotate group.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.Acad.Quad_commands.Commands
{
    public sealed class RotateCommandsQuadGroupAttribute : QuadMenuGroupAttribute
    {
    }
}
