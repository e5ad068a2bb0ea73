using System.Collections.Generic;

namespace Evos.Api.Model.Read;

/// <summary>
/// The buildings, levels and rooms of one product of the collaboration repository.
/// </summary>
public sealed class EvosProductStructure
{
    /// <summary>
    /// The name of the product.
    /// </summary>
    public string ProductName { get; set; }

    /// <summary>
    /// The buildings of the product with their levels.
    /// </summary>
    public List<EvosBuildingDto> Buildings { get; set; } = new List<EvosBuildingDto>();

    /// <summary>
    /// Levels that sit in no building.
    /// </summary>
    public List<EvosLevelDto> LevelsWithoutBuilding { get; set; } = new List<EvosLevelDto>();

    /// <summary>
    /// Rooms that sit on no level.
    /// </summary>
    public List<EvosRoomDto> RoomsWithoutLevel { get; set; } = new List<EvosRoomDto>();
}
