using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Dto;

/// <summary>
/// A room drawn with the drawing-standard (SPDS) room tool: its contour, its label texts and
/// position, its height and its id.
/// </summary>
public sealed class SpdsRoom
{
    /// <summary>
    /// Id of the room in the drawing.
    /// </summary>
    public string Id { get; set; }

    public string Number { get; set; }

    public string Description { get; set; }

    public double Height { get; set; }

    /// <summary>
    /// Where the label of the room is placed.
    /// </summary>
    public Point3d TextPosition { get; set; }

    /// <summary>
    /// Segments of the room contour.
    /// </summary>
    public List<ContourSegmentElement> Segments { get; set; } = new List<ContourSegmentElement>();
}
