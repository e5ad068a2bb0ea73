using HostMgd.ApplicationServices;
using Prisarix.AgentChat.Presentation;

namespace Prisarix.AgentChat.Palette;

/// <summary>
/// Writes a product line to the EvviVel command line of the active drawing.
/// </summary>
static class EditorMessages
{
    public static void Write(string message)
    {
        Guard.ThrowIf.Argument.IsNull(message, nameof(message));
        Document? document = Application.DocumentManager.MdiActiveDocument;
        // With no active drawing the message is dropped. The leading newline starts it on its own
        // command-line row.
        document?.Editor.WriteMessage("\n" + message);
    }
}
