using System.Collections.Generic;
using Evos.Api.Model.Identifiers;

namespace Evos.Api.Model.Read;

/// <summary>
/// A room of a product structure: its outline in its own placement and its height.
/// </summary>
public sealed class EvosRoomDto
{
    public EvosInstanceRef RoomInstanceId { get; set; }

    public string Number { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// The outline of the room, in the room's placement.
    /// </summary>
    public List<DtoPoint3d> ReferencePoints { get; set; } = new List<DtoPoint3d>();

    /// <summary>
    /// The room's placement, or null when it has none.
    /// </summary>
    public DtoTransformationMatrix TransformationMatrix { get; set; }

    /// <summary>
    /// The height in metres, or null when not known.
    /// </summary>
    public double? Height { get; set; }
}
