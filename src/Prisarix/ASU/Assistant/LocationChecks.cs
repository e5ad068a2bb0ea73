using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.Assistant;

/// <summary>
/// The checks every site-location tool shares.
/// </summary>
internal static class LocationChecks
{
	/// <summary>
	/// Throws if an elevation is given and is no finite number.
	/// </summary>
	public static void Elevation(double? elevation)
	{
		// Null means not given and passes; infinity and NaN are refused, while zero and negative
		// elevations are allowed.
		if (elevation is double value && !double.IsFinite(value))
		{
			throw new ToolFailure("invalid_argument", $"Elevation {value} is no number of millimetres");
		}
	}

	/// <summary>
	/// Throws if a height is given and is no finite number above zero.
	/// </summary>
	public static void Height(double? height)
	{
		// Zero is refused along with negatives, so a height must be strictly above zero.
		if (height is double value && (!double.IsFinite(value) || value <= 0))
		{
			throw new ToolFailure("invalid_argument", $"Height {value} is no height: give millimetres above zero");
		}
	}

	/// <summary>
	/// Throws if a building's levels already read <paramref name="name"/>, except the one just renamed.
	/// </summary>
	/// <remarks>
	/// Checked ignoring case and the spaces around a level's own name, the way
	/// <see cref="LevelNames"/> finds a level by it.
	/// </remarks>
	public static void LevelNameFree(AsuProjectModel model, RowRef? building, string name, DbSpatialLevel? renamed)
	{
		Guard.ThrowIf.Argument.IsNull(model);
		Guard.ThrowIf.Argument.IsNull(name);

		// The name is compared untrimmed, so a caller must pass it already trimmed for the check
		// to agree with LevelNames.Find.
		if (!model.Spatial.Levels.In(building).Any(level => level.DbId != renamed?.DbId && string.Equals(level.Name.Trim(), name, System.StringComparison.CurrentCultureIgnoreCase)))
		{
			return;
		}

		// A null building checks the levels of no building; the message then names no building.
		var owner = model.Territories.ElementOf(building);

		throw new ToolFailure("refused", owner is not null ? $"{model.Systems.FullNumber(owner)} has a level named '{name}' already" : $"A level of no building is named '{name}' already");
	}

	/// <summary>
	/// Throws if a level's rooms already carry the number, except the one just given it.
	/// </summary>
	/// <remarks>
	/// Checked ignoring case and the spaces around a room's own number.
	/// </remarks>
	public static void RoomNumberFree(AsuProjectModel model, DbSpatialLevel level, string number, DbSpatialRoom? renumbered)
	{
		Guard.ThrowIf.Argument.IsNull(model);
		Guard.ThrowIf.Argument.IsNull(level);
		Guard.ThrowIf.Argument.IsNull(number);

		// The number is compared untrimmed while each room's is trimmed; excluding the renumbered
		// room lets a room keep its number.
		if (model.Spatial.Rooms.On(level).Any(room => room.DbId != renumbered?.DbId && string.Equals(room.Number.Trim(), number, System.StringComparison.CurrentCultureIgnoreCase)))
		{
			throw new ToolFailure("refused", $"Level '{level.Name}' has a room numbered '{number}' already");
		}
	}
}
