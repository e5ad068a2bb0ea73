using Prisarix.Acad;
using Prisarix.ObjectLib.Spatial.Cad.Objects;

namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

/// <summary>
/// The label notes drawn next to plan signs.
/// </summary>
public interface IPlanSignNotes
{
    /// <summary>
    /// Adds the note of the sign, sized for the paper scale.
    /// </summary>
    void Add(PlanSignNode sign, double paperScale);

    /// <summary>
    /// Updates the text of the sign's note.
    /// </summary>
    void Refresh(PlanSignNode sign);

    /// <summary>
    /// Removes the note of the node.
    /// </summary>
    void Remove(IAcadNode node);

    /// <summary>
    /// Removes the notes on the sheet that belong to no sign.
    /// </summary>
    void Sweep(IAcadNet net, int paperId);
}
