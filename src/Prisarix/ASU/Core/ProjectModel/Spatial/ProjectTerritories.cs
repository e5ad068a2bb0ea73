using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Systems;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ASU.Core.ProjectModel.Spatial;

/// <summary>Территории установки из среды систем: здание — <see cref="DbAsuSystemElement"/>
/// <see cref="SystemElementKind.Building"/>. Принадлежность устройства территории читается по дереву установки
/// (<see cref="AsuPlaceableExtensions.TreeElementOf"/>): привязка носителя через <see cref="AsuPlaceables"/>,
/// подъем по родителям до здания.</summary>
public sealed class ProjectTerritories
{
    private readonly IProjectStore _store;
    private readonly ProjectSystems _systems;
    private readonly AsuPlaceables _placeables;

    /// <param name="store">Хранилище проекта.</param>
    /// <param name="systems">Среда систем проекта (системоформирующие элементы и подъем дерева).</param>
    /// <param name="placeables">Адресуемые устройства проекта (привязка носителей).</param>
    internal ProjectTerritories(IProjectStore store, ProjectSystems systems, AsuPlaceables placeables)
    {
        Guard.ThrowIf.Argument.IsNull(store);
        Guard.ThrowIf.Argument.IsNull(systems);
        Guard.ThrowIf.Argument.IsNull(placeables);

        _store = store;
        _systems = systems;
        _placeables = placeables;
    }

    /// <summary>Элементы проекта вида «здание» в порядке элементов.</summary>
    public ImmutableArray<DbAsuSystemElement> Buildings() =>
        _systems.ElementsInOrder.Where(element => element.Kind == SystemElementKind.Building).ToImmutableArray();

    /// <summary>Является ли строка корневой территорией установки — здание, не вложенное в другое здание.</summary>
    public bool IsBuilding(DbAsuSystemElement element)
    {
        Guard.ThrowIf.Argument.IsNull(element);
        // A building whose parent is also a building is nested, not a root; a missing parent
        // counts as root.
        return element.Kind == SystemElementKind.Building &&
               _systems.ParentOf(element) is { Kind: SystemElementKind.Building } == false;
    }

    /// <inheritdoc cref="IAsuTerritories.BuildingOf(DbAsuSystemElement)"/>
    public DbAsuSystemElement BuildingOf(DbAsuSystemElement territory)
    {
        Guard.ThrowIf.Argument.IsNull(territory);
        // The start id is seeded so a parent cycle back to it ends the climb instead of looping
        // forever.
        HashSet<int> seen = new() { territory.DbId };
        DbAsuSystemElement current = territory;
        // The climb stops at the first parent that is not a building, so a territory that is not
        // itself a building is returned as is.
        while (_systems.ParentOf(current) is { Kind: SystemElementKind.Building } parent &&
               seen.Add(parent.DbId))
        {
            current = parent;
        }

        return current;
    }

    /// <summary>Начало плана корневого здания территории — координаты и разворот со строки
    /// системоформирующего элемента; для строки, не являющейся зданием, — значение по умолчанию.</summary>
    public BuildingOrigin OriginOf(DbAsuSystemElement territory)
    {
        Guard.ThrowIf.Argument.IsNull(territory);
        // Only building rows carry an origin; other kinds get the default origin without climbing.
        if (territory.Kind != SystemElementKind.Building)
        {
            return default;
        }

        // A nested building reports the origin of its root, so all buildings of one root share one
        // plan start.
        DbAsuSystemElement root = BuildingOf(territory);
        return new BuildingOrigin(root.OriginX, root.OriginY, root.OriginRotation);
    }

    /// <inheritdoc cref="IAsuTerritories.SetOrigin(DbAsuSystemElement, BuildingOrigin)"/>
    public bool SetOrigin(DbAsuSystemElement building, BuildingOrigin origin)
    {
        Guard.ThrowIf.Argument.IsNull(building);

        // Разворот нормализуется, чтобы в строке хранилось однозначное значение.
        BuildingOrigin normalized = origin with { Rotation = PlanPose.Normalize(origin.Rotation) };
        // Returns false without saving for nested buildings, non-finite values, or an unchanged
        // origin; the caller can use the result to know whether the store changed.
        if (!IsBuilding(building) || !normalized.IsFinite || OriginOf(building) == normalized)
        {
            return false;
        }

        building.OriginX = normalized.X;
        building.OriginY = normalized.Y;
        building.OriginRotation = normalized.Rotation;
        _store.Save(building);
        return true;
    }

    /// <inheritdoc cref="IAsuTerritories.TerritoryOf(DbSpatialPlace, RoomLocator)"/>
    public DbAsuSystemElement? TerritoryOf(DbSpatialPlace place, RoomLocator rooms)
    {
        Guard.ThrowIf.Argument.IsNull(place);
        Guard.ThrowIf.Argument.IsNull(rooms);

        DbSpatialRoom? room = rooms.RoomOf(place);
        DbAsuSystemElement? territory = room is null
            ? null
            : OwnTerritoryOf(room);
        // The room's own territory wins; the building of the level is used only when there is no
        // room or the room names no element.
        if (territory is null && place.Level is { } level)
        {
            territory = ElementOf(RowRef.BuildingOf(level));
        }

        return territory;
    }

    /// <inheritdoc cref="IAsuTerritories.OwnTerritoryOf(DbSpatialRoom)"/>
    public DbAsuSystemElement? OwnTerritoryOf(DbSpatialRoom room)
    {
        Guard.ThrowIf.Argument.IsNull(room);
        return ElementOf(RowRef.TerritoryOf(room));
    }

    /// <inheritdoc cref="IAsuTerritories.TreeTerritoryOf(SpatialKey)"/>
    public DbAsuSystemElement? TreeTerritoryOf(SpatialKey key)
    {
        // Подъем вверх от элемента дерева носителя до ближайшего здания.
        DbAsuSystemElement? current = _placeables.Find(key)?.TreeElementOf();
        // Unlike the root climb, this stops at the nearest building, which may be nested, and has
        // no cycle guard.
        while (current is not null)
        {
            if (current.Kind == SystemElementKind.Building)
            {
                return current;
            }

            current = _systems.ParentOf(current);
        }

        return null;
    }

    /// <inheritdoc cref="IAsuTerritories.Encloses(DbAsuSystemElement, DbAsuSystemElement)"/>
    public bool Encloses(DbAsuSystemElement outer, DbAsuSystemElement inner)
    {
        Guard.ThrowIf.Argument.IsNull(outer);
        Guard.ThrowIf.Argument.IsNull(inner);

        // Inner counts as enclosed by itself; ids are compared, not references.
        for (DbAsuSystemElement? current = inner; current is not null; current = _systems.ParentOf(current))
        {
            if (current.DbId == outer.DbId)
            {
                return true;
            }
        }

        return false;
    }

    /// <inheritdoc cref="IAsuTerritories.ElementOf(RowRef?)"/>
    public DbAsuSystemElement? ElementOf(RowRef? row) =>
        row is { Table: "AsuSystemElement" } target
            ? _systems.ElementsInOrder.FirstOrDefault(element => element.DbId == target.Id)
            : null;
}
