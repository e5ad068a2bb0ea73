/*
 * Edits a level, or one room on it when a room is given, and reports the level afterwards. The
 * level is found by name and building. Height is checked before the branch, because both kinds
 * take it. EditLevel and EditRoom each refuse fields that do not apply to them and calls that
 * change nothing, and they run their uniqueness checks before any write. The result is read after
 * the edits, so it shows the new name, the building's element number, elevation, height, and a
 * view of the room when one was edited.
 */
using System;
using System.Collections.Immutable;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// Edits a level's name, building, territory, elevation and height - or, given a
/// <see cref="EditLocationArgs.Room"/>, a room's number, name, territory and height.
///
/// A level is named by its name and its building, and the building is returned as its
/// number.
/// </summary>
public static class EditLocationTool
{
    public static EditLocationResult Run(AssistantContext context, EditLocationArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));
        Guard.ThrowIf.Argument.IsNull(args, nameof(args));

        var model = context.Model;
        // A level must always be given: it is the thing edited, or the place where the room is
        // looked up.
        var level = LevelNames.Find(model, ToolArgs.Filled(args.Level, "level"), args.Building);

        LocationChecks.Height(args.Height);

        string? room = ToolArgs.Optional(args.Room);
        // The room is looked up on the level just found, so the same room number on another level
        // is not matched.
        var roomObject = room is null ? null : RoomNames.Find(model, level, room);

        if (roomObject is null)
            EditLevel(model, level, args);
        else
            EditRoom(model, level, roomObject, args);

        // The building comes back as the element number of the territory element behind the
        // level's building key, which is read after any move.
        return new EditLocationResult(
            level.Name,
            ElementNumbers.NumberOf(model, model.Territories.ElementOf(RowRef.BuildingOf(level))),
            level.Elevation,
            level.Height,
            roomObject is null ? null : new LocationViews(model, ImmutableArray<NamedPlan>.Empty).Room(roomObject));
    }

    /// <summary>
    /// The level's own name, building, elevation and height.
    /// </summary>
    private static void EditLevel(AsuProjectModel model, DbSpatialLevel level, EditLocationArgs args)
    {
        // Number belongs only to rooms, so a number without a room is refused rather than dropped.
        if (ToolArgs.Optional(args.Number) is not null)
        {
            throw new ToolFailure("invalid_argument",
                "A level has no number: give room to renumber a room of " +
                "the level");
        }

        var name = ToolArgs.Optional(args.Name);
        var territory = ToolArgs.Optional(args.Territory);

        if (name is null && args.Elevation is null && args.Height is null && territory is null)
        {
            throw new ToolFailure("invalid_argument",
                "Give what to change of the level: name, " +
                "elevation, height or territory");
        }

        LocationChecks.Elevation(args.Elevation);

        var block = territory is null
            ? null
            : TerritorialBlocks.Find(model, territory, "a level stands in a building, a territorial block");

        // Without a territory, the level's current building stays the key for the name check.
        var building = block is null ? RowRef.BuildingOf(level) : AsuSpatialKeys.Building(block);

        // The check is made on the name the level will have, the new one or the current trimmed
        // one, in the building it will be in, leaving the level itself out. Moving "L1" to
        // building B2 without a rename checks that "L1" is free in B2.
        LocationChecks.LevelNameFree(model, building, name ?? level.Name.Trim(), level);

        var levels = model.Spatial.Levels;

        // Writes come only after every check, so a refused call leaves the level as it was; each
        // field given is set on its own.
        if (name is not null) levels.Rename(level, name);
        if (args.Elevation is not null) levels.SetElevation(level, args.Elevation.Value);
        if (args.Height is not null) levels.SetHeight(level, args.Height.Value);
        if (block is not null) levels.SetBuilding(level, building);
    }

    private static void EditRoom(
        AsuProjectModel model, DbSpatialLevel level, DbSpatialRoom room, EditLocationArgs args)
    {
        // Elevation belongs to the level, so it is refused for a room instead of being ignored.
        if (args.Elevation is not null)
        {
            throw new ToolFailure("invalid_argument",
                "A room stands at the elevation of its level: leave room" +
                " out to change the level's");
        }

        var number = ToolArgs.Optional(args.Number);
        var name = ToolArgs.Optional(args.Name);
        var territory = ToolArgs.Optional(args.Territory);

        if (number is null && name is null && args.Height is null && territory is null)
        {
            throw new ToolFailure("invalid_argument",
                "Give what to change of the room: number, " +
                "name, height or territory");
        }

        // The level and the room itself are passed in, so keeping the room's current number does
        // not clash with itself.
        if (number is not null) LocationChecks.RoomNumberFree(model, level, number, room);

        var block = territory is null
            ? null
            : TerritorialBlocks.Find(model, territory, "a room lies in a territorial block");

        var rooms = model.Spatial.Rooms;

        if (number is not null) rooms.SetNumber(room, number);
        if (name is not null) rooms.SetName(room, name);
        if (args.Height is not null) rooms.SetHeight(room, args.Height.Value);
        // The territory stored is the one OwnTerritory derives, which may be null.
        if (block is not null) rooms.SetTerritory(room, OwnTerritory(level, block));
    }

    /// <summary>
    /// A room in its level's building keeps the link implicit; only a room in a
    /// different building than its level says which one.
    /// </summary>
    private static RowRef? OwnTerritory(DbSpatialLevel level, DbAsuSystemElement block)
    {
        // If block and level share a building, null is stored; a room on a level in B1 placed in a
        // block of B2 stores B2's key.
        var building = AsuSpatialKeys.Building(block);

        return building == RowRef.BuildingOf(level) ? null : building;
    }
}
