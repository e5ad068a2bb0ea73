using System.Collections.Immutable;

namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

/// <summary>
/// Making and attaching project sheets through the studio's own commands, with the user's dialogs.
/// </summary>
public interface IProjectSheetDialogs
{
    /// <summary>
    /// Runs the new-plan command and returns the id of the sheet it made, or null when nothing was made.
    /// </summary>
    int? CreateSheet();

    /// <summary>
    /// Runs the attach-plan command and returns the ids of the sheets it added; empty when cancelled.
    /// </summary>
    ImmutableArray<int> AttachSheets();
}
