using System;
using System.Collections.Generic;
using System.Linq;
using Evos.Api.Model.Identifiers;
using Evos.Api.Model.Read;

namespace Evos.Api.CollaborationRepository;

/// <summary>
/// Finds the levels and the building structure in an exchange model.
/// </summary>
internal static class ExchangeModelStructureReader
{
    private const string UnknownRootName = "UnknownRoot";
    private const string UnknownInstanceName = "Unknown";

    /// <summary>
    /// Walks every root product depth-first: each level found, however deep, gets a path of the
    /// names from the root joined by " - " with its level name in parentheses, and the root
    /// product's id as its container. Levels inside levels are found too.
    /// </summary>
    public static List<EvosLevelLocation> FindLevels(ExchangeModelDocument document)
    {
        var locations = new List<EvosLevelLocation>();
        foreach (var product in document.Products.Where(p => p != null))
        {
            var containerId = string.IsNullOrEmpty(product.Id) ? null : new EvosModelId(product.Id);
            var rootName = string.IsNullOrEmpty(product.Name) ? UnknownRootName : product.Name;
            FindLevels(product.Instances, rootName, containerId, locations);
        }

        return locations;
    }

    /// <summary>
    /// The structure of the first root product named exactly <paramref name="productName"/>, or
    /// null when there is none. A level goes to the nearest building above it, or to the levels
    /// without building; a room to the nearest level above it, or to the rooms without level.
    /// </summary>
    public static EvosProductStructure ReadProductStructure(ExchangeModelDocument document, string productName)
    {
        var product = document.Products.FirstOrDefault(p => p != null && string.Equals(p.Name, productName, StringComparison.Ordinal));
        if (product == null)
        {
            return null;
        }

        var structure = new EvosProductStructure { ProductName = product.Name };
        Collect(product.Instances, structure, null, null);
        return structure;
    }

    private static void FindLevels(IEnumerable<ExchangeModelDocument.ExchangeInstance> instances, string currentPath, EvosModelId containerId, List<EvosLevelLocation> results)
    {
        foreach (var instance in instances ?? Enumerable.Empty<ExchangeModelDocument.ExchangeInstance>())
        {
            if (instance == null)
            {
                continue;
            }

            var instanceName = string.IsNullOrEmpty(instance.Name) ? UnknownInstanceName : instance.Name;
            var fullPath = $"{currentPath} - {instanceName}";

            if (IsKind(instance, "Level"))
            {
                results.Add(new EvosLevelLocation
                {
                    Path = $"{fullPath} ({LevelName(instance)})",
                    ContainerId = containerId,
                    LevelInstanceId = InstanceRef(instance),
                    TransformationMatrix = Matrix(instance),
                });
            }

            FindLevels(instance.Instances, fullPath, containerId, results);
        }
    }

    private static void Collect(
        IEnumerable<ExchangeModelDocument.ExchangeInstance> instances,
        EvosProductStructure structure,
        EvosBuildingDto building,
        EvosLevelDto level)
    {
        foreach (var instance in instances ?? Enumerable.Empty<ExchangeModelDocument.ExchangeInstance>())
        {
            if (instance == null)
            {
                continue;
            }

            if (IsKind(instance, "Building"))
            {
                var newBuilding = new EvosBuildingDto { BuildingName = instance.Name ?? string.Empty };
                structure.Buildings.Add(newBuilding);
                Collect(instance.Instances, structure, newBuilding, null);
            }
            else if (IsKind(instance, "Level"))
            {
                var newLevel = new EvosLevelDto
                {
                    LevelInstanceId = InstanceRef(instance),
                    LevelName = LevelName(instance) ?? string.Empty,
                    TransformationMatrix = Matrix(instance),
                };
                (building?.Levels ?? structure.LevelsWithoutBuilding).Add(newLevel);
                Collect(instance.Instances, structure, building, newLevel);
            }
            else if (IsKind(instance, "Room"))
            {
                var room = new EvosRoomDto
                {
                    RoomInstanceId = InstanceRef(instance),
                    Number = instance.Number ?? string.Empty,
                    Name = instance.Name ?? string.Empty,
                    Height = instance.Height,
                    TransformationMatrix = Matrix(instance),
                    ReferencePoints = (instance.ReferencePoints ?? new List<ExchangeModelDocument.ExchangePoint>())
                        .Where(p => p != null)
                        .Select(p => new DtoPoint3d { X = p.X, Y = p.Y, Z = p.Z })
                        .ToList(),
                };
                (level?.Rooms ?? structure.RoomsWithoutLevel).Add(room);
                Collect(instance.Instances, structure, building, level);
            }
            else
            {
                Collect(instance.Instances, structure, building, level);
            }
        }
    }

    private static bool IsKind(ExchangeModelDocument.ExchangeInstance instance, string kind) =>
        string.Equals(instance.Kind, kind, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// A level without its own level name is named by its instance name.
    /// </summary>
    private static string LevelName(ExchangeModelDocument.ExchangeInstance instance) =>
        string.IsNullOrEmpty(instance.LevelName) ? instance.Name : instance.LevelName;

    private static EvosInstanceRef InstanceRef(ExchangeModelDocument.ExchangeInstance instance) =>
        string.IsNullOrEmpty(instance.Id) ? null : new EvosInstanceRef(instance.Id);

    private static DtoTransformationMatrix Matrix(ExchangeModelDocument.ExchangeInstance instance) =>
        instance.TransformationMatrix == null ? null : new DtoTransformationMatrix { MatrixValues = instance.TransformationMatrix };
}
