using System.Collections.Generic;
using Evos.Api.Model.Identifiers;

namespace Evos.Api.Model.Read;

/// <summary>
/// A level of a product structure with its rooms.
/// </summary>
public sealed class EvosLevelDto
{
    public EvosInstanceRef LevelInstanceId { get; set; }

    public string LevelName { get; set; }

    /// <summary>
    /// The level's placement, or null when it has none.
    /// </summary>
    public DtoTransformationMatrix TransformationMatrix { get; set; }

    public List<EvosRoomDto> Rooms { get; set; } = new List<EvosRoomDto>();
}
