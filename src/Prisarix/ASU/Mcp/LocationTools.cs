/*
 * Exposes the building-location operations as MCP tools: reading levels, rooms and placements,
 * adding and copying levels, plans and rooms, editing them, and placing or unplacing devices and
 * cabinets. Each method checks the forwarder and its required strings for null, wraps its
 * parameters in the matching arguments object of the bridge contract, and returns the task of
 * BridgeForwarder.CallAsync under the tool's name. Lengths, coordinates and heights travel as
 * millimetres and turns as degrees, as the descriptions state; nothing is converted here. Omitted
 * optional parameters arrive as null, or at the stated default for the bool ones.
 */
using System.Collections.Immutable;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.Mcp.Relay;

namespace Prisarix.ASU.Mcp;

/// <summary>
/// get_location is the only tool marked ReadOnly and unplace the only one marked Destructive. The
/// add and copy tools are marked not destructive, and edit_location and place set neither hint.
/// </summary>
[McpServerToolType]
public static class LocationTools
{
	/// <summary>
	/// Both texts are const so they can serve as attribute arguments; PlanName describes the plan
	/// parameter of add_room and of place.
	/// </summary>
	private const string PlanName = "Plan name from get_location; omit when the project has one plan";
	/// <summary>
	/// LevelBuilding describes building wherever a level is picked by name, since the descriptions
	/// make level names unique only within a building. It is used by get_location, add_plan,
	/// copy_level and edit_location.
	/// </summary>
	private const string LevelBuilding = "Building of the level from get_location, to tell apart levels of one name";

	[McpServerTool(Name = "get_location", ReadOnly = true, OpenWorld = false)]
	[Description("Reads where things stand: the buildings with the point in mm and the turn in degrees their "
		+ "levels take in the project, levels by elevation with their buildings and plans, the rooms of each "
		+ "level with territorial blocks and frames in mm, the devices (by name) and cabinets (by position) "
		+ "placed in each room or on the level outside rooms, and those placed nowhere yet. A project of many "
		+ "rooms gives only their count by level: read the rooms of a level with plan, or with level when it "
		+ "has no plan.")]
	public static Task<CallToolResult> GetLocation(BridgeForwarder forwarder,
		[Description("Plan name from an earlier get_location: its level only; omit for every level")]
		string? plan = null,
		[Description("Level name from an earlier get_location, in place of plan")]
		string? level = null,
		[Description(LevelBuilding)]
		string? building = null,
		CancellationToken cancellationToken = default)
	{
		Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));

		// All three filters are optional and go through unchecked; the description has level stand
		// in place of plan, but giving both is not refused here.
		return forwarder.CallAsync("get_location", new GetLocationArgs(plan, level, building), cancellationToken);
	}

	[McpServerTool(Name = "add_level", Destructive = false, OpenWorld = false)]
	[Description("Adds a level, a floor of a building, with its plan on a new sheet, on top of the highest one "
		+ "unless told otherwise. Level names are unique in a building.")]
	public static Task<CallToolResult> AddLevel(BridgeForwarder forwarder,
		[Description("Level name, such as Floor 1")]
		string name,
		[Description("Territorial block number from get_project it is a floor of; needed when the project has territorial blocks")]
		string? building = null,
		[Description("Floor elevation in mm; omit for on top")]
		double? elevation = null,
		[Description("Height in mm; omit for the default")]
		double? height = null,
		[Description("False for a level without a plan, such as when the user will attach drawings of their own")]
		bool withPlan = true,
		CancellationToken cancellationToken = default)
	{
		Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
		Guard.ThrowIf.Argument.IsNull(name, nameof(name));

		// elevation and height stay null for "on top" and the default height, while withPlan is
		// true unless the caller passes false, so a bare call asks for a level with a plan.
		return forwarder.CallAsync("add_level",
			new AddLevelArgs(name, building, elevation, height, withPlan), cancellationToken);
	}

	[McpServerTool(Name = "add_plan", Destructive = false, OpenWorld = false)]
	[Description("Gives a level a plan on a new sheet of the project, made from the template of plans, the base "
		+ "of the level at the origin of the sheet.")]
	public static Task<CallToolResult> AddPlan(BridgeForwarder forwarder,
		[Description("Level name from get_location")]
		string level,
		[Description(LevelBuilding)]
		string? building = null,
		[Description("Sheet name; omit for the title of the building with the level name")]
		string? name = null,
		CancellationToken cancellationToken = default)
	{
		Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
		Guard.ThrowIf.Argument.IsNull(level, nameof(level));

		// name may be null, which the description gives as naming the sheet from the building's
		// title and the level name.
		return forwarder.CallAsync("add_plan", new AddPlanArgs(level, building, name), cancellationToken);
	}

	[McpServerTool(Name = "add_room", Destructive = false, OpenWorld = false)]
	[Description("Adds a room on the level of a plan: a rectangle of width and depth, or a contour of corners in order. A rectangle without x and y stands right of the level's rooms.")]
	public static Task<CallToolResult> AddRoom(BridgeForwarder forwarder,
		[Description(PlanName)]
		string? plan = null,
		[Description("Room number unique on the level, such as 101; omit for the next")]
		string? number = null,
		[Description("Room name, such as Boiler room")]
		string? name = null,
		[Description("Rectangle width in mm along X")]
		double? width = null,
		[Description("Rectangle depth in mm along Y")]
		double? depth = null,
		[Description("X of the lower left corner in mm, in the axes of the room frames from get_location")]
		double? x = null,
		[Description("Y of the lower left corner in mm")]
		double? y = null,
		[Description("Corners of a contour in order, in mm; in place of width and depth")]
		LevelPoint[]? points = null,
		[Description("Height in mm; omit for the level's")]
		double? height = null,
		[Description("Territorial block number from get_project the room lies in; omit for the level's building")]
		string? territory = null,
		CancellationToken cancellationToken = default)
	{
		Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));

		// No parameter is required. A rectangle needs width and depth and a contour needs points,
		// but neither choice is enforced here. points?.ToImmutableArray() keeps an omitted contour
		// as null, distinct from an empty one, and leaving x and y null asks for the rectangle to
		// stand right of the level's rooms.
		return forwarder.CallAsync("add_room", new AddRoomArgs(plan, number, name, width, depth,
			x, y, points?.ToImmutableArray(), height, territory), cancellationToken);
	}

	[McpServerTool(Name = "copy_level", Destructive = false, OpenWorld = false)]
	[Description("Copies a level with its rooms in its building, as Copy level of the location does, on top of the highest level unless told otherwise; its plans and what stands on it stay. add_plan gives the copy a plan. Level names are unique in a building.")]
	public static Task<CallToolResult> CopyLevel(BridgeForwarder forwarder,
		[Description("Level name from get_location")]
		string level,
		[Description("Name of the copy, such as Floor 2")]
		string name,
		[Description(LevelBuilding)]
		string? building = null,
		[Description("Floor elevation in mm; omit for on top")]
		double? elevation = null,
		[Description("Height in mm; omit for that of the level")]
		double? height = null,
		CancellationToken cancellationToken = default)
	{
		Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
		Guard.ThrowIf.Argument.IsNull(level, nameof(level));
		// The source level and the copy's name are both required. building, elevation and height
		// may be null, and a null height then means that of the copied level.
		Guard.ThrowIf.Argument.IsNull(name, nameof(name));

		return forwarder.CallAsync("copy_level",
			new CopyLevelArgs(level, name, building, elevation, height), cancellationToken);
	}

	[McpServerTool(Name = "edit_location", OpenWorld = false)]
	[Description("Changes a level, or a room of it, as their properties in the editor do; only what is given "
		+ "changes. A level takes a name unique in its building, elevation, height and territory, the building "
		+ "it is a floor of, its rooms and plans going along; a room takes a number unique on its level, name, "
		+ "height and territory, the block it lies in. The sheet of a plan keeps its name.")]
	public static Task<CallToolResult> EditLocation(BridgeForwarder forwarder,
		[Description("Level name from get_location")]
		string level,
		[Description(LevelBuilding)]
		string? building = null,
		[Description("Room number or name from get_location, to change the room")]
		string? room = null,
		[Description("New name of the level or the room")]
		string? name = null,
		[Description("New number of the room")]
		string? number = null,
		[Description("New floor elevation of the level in mm")]
		double? elevation = null,
		[Description("New height in mm")]
		double? height = null,
		[Description("Territorial block number from get_project; for a room, the building of its level takes off a block of its own")]
		string? territory = null,
		CancellationToken cancellationToken = default)
	{
		Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
		Guard.ThrowIf.Argument.IsNull(level, nameof(level));

		// Every change field may be null, meaning that property stays as it is. room decides
		// whether the level or one of its rooms is changed, and name and height apply to whichever
		// one that is.
		return forwarder.CallAsync("edit_location", new EditLocationArgs(level, building, room, name, number,
			elevation, height, territory), cancellationToken);
	}

	[McpServerTool(Name = "place", OpenWorld = false)]
	[Description("Places devices and cabinets on the level of a plan: in rows over a room, or one at a point. "
		+ "What is placed already moves and keeps its turn, height and UGO unless given. A device without a "
		+ "UGO gets the only one of its kind; when there are several, nothing is placed and they are listed: "
		+ "ask the user which to take and call again with signs.")]
	public static Task<CallToolResult> Place(BridgeForwarder forwarder,
		[Description("Device names and cabinet positions from get_location")]
		string[]? names = null,
		[Description("Element number from get_project: all of its branch that waits for a place; in place of names")]
		string? element = null,
		[Description(PlanName)]
		string? plan = null,
		[Description("Room number or name from get_location, to place in rows over it")]
		string? room = null,
		[Description("X of a point in mm, in the axes of the room frames from get_location; for one thing, in place of room")]
		double? x = null,
		[Description("Y of the point in mm")]
		double? y = null,
		[Description("Turn in degrees; omit to keep it, a new place stands unturned")]
		double? rotation = null,
		[Description("Height above the floor in mm; omit to keep it, a new place stands on the floor")]
		double? height = null,
		[Description("UGO names the user chose from a call's list; each goes to every device of its kind in the call")]
		string[]? signs = null,
		CancellationToken cancellationToken = default)
	{
		Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));

		// PlaceArgs takes plan, room and the coordinates first and names, element and signs last,
		// unlike the order of the parameters above, so a new argument must go in the constructor's
		// position, not the method's. names and signs stay null when omitted, and per the
		// description x and y stand in for room when one thing is placed at a point.
		return forwarder.CallAsync("place",
			new PlaceArgs(plan, room, x, y, rotation, height, names?.ToImmutableArray(), element,
			signs?.ToImmutableArray()), cancellationToken);
	}

	[McpServerTool(Name = "unplace", Destructive = true, OpenWorld = false)]
	[Description("Takes devices and cabinets off the plans; they wait for a place again.")]
	public static Task<CallToolResult> Unplace(BridgeForwarder forwarder,
		[Description("Device names and cabinet positions from get_location")]
		string[]? names = null,
		[Description("Element number from get_project: all of its branch; in place of names")]
		string? element = null,
		CancellationToken cancellationToken = default)
	{
		Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));

		// names and element may both be null; the description has element stand in place of names,
		// which this method does not enforce.
		return forwarder.CallAsync("unplace", new UnplaceArgs(names?.ToImmutableArray(), element), cancellationToken);
	}
}
