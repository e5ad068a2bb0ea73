using System.Collections.Generic;

namespace Evos.Api.Model.Read;

/// <summary>
/// A building of a product structure.
/// </summary>
public sealed class EvosBuildingDto
{
    public string BuildingName { get; set; }

    public List<EvosLevelDto> Levels { get; set; } = new List<EvosLevelDto>();
}
