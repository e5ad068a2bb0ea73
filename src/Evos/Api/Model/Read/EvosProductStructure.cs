using System.Collections.Generic;
using Evos.Api.Model.Identifiers;

namespace Evos.Api.Model.Read;

/// <summary>
/// The buildings, levels and rooms of a product of the collaboration repository.
/// </summary>
public sealed class EvosProductStructure
{
    /// <summary> The name of the product. </summary>
    public string ProductName { get; set; } = string.Empty;

    /// <summary> The buildings of the product. </summary>
    public List<EvosBuildingDto> Buildings { get; set; } = new();

    /// <summary> The levels that belong to no building. </summary>
    public List<EvosLevelDto> LevelsWithoutBuilding { get; set; } = new();

    /// <summary> The rooms that belong to no level. </summary>
    public List<EvosRoomDto> RoomsWithoutLevel { get; set; } = new();
}

/// <summary>
/// A building of a product structure.
/// </summary>
public sealed class EvosBuildingDto
{
    /// <summary> The name of the building. </summary>
    public string BuildingName { get; set; } = string.Empty;

    /// <summary> The levels of the building. </summary>
    public List<EvosLevelDto> Levels { get; set; } = new();
}

/// <summary>
/// A level of a product structure with its rooms.
/// </summary>
public sealed class EvosLevelDto
{
    /// <summary> The level instance. </summary>
    public EvosInstanceRef? LevelInstanceId { get; set; }

    /// <summary> The name of the level. </summary>
    public string LevelName { get; set; } = string.Empty;

    /// <summary> The placement of the level, or null. </summary>
    public DtoTransformationMatrix? TransformationMatrix { get; set; }

    /// <summary> The rooms of the level. </summary>
    public List<EvosRoomDto> Rooms { get; set; } = new();
}

/// <summary>
/// A room of a level.
/// </summary>
public sealed class EvosRoomDto
{
    /// <summary> The room instance. </summary>
    public EvosInstanceRef? RoomInstanceId { get; set; }

    /// <summary> The number of the room. </summary>
    public string Number { get; set; } = string.Empty;

    /// <summary> The name of the room. </summary>
    public string Name { get; set; } = string.Empty;

    /// <summary> The height of the room in metres, or null. </summary>
    public double? Height { get; set; }

    /// <summary> The contour of the room in its own space, in metres. </summary>
    public List<DtoPoint3d> ReferencePoints { get; set; } = new();

    /// <summary> The placement of the room, or null. </summary>
    public DtoTransformationMatrix? TransformationMatrix { get; set; }
}
