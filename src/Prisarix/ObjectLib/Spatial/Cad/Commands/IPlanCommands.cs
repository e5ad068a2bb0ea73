using System.Collections.Immutable;

namespace Prisarix.ObjectLib.Spatial.Cad.Commands;

/// <summary>
/// The plan commands: binding sheets to levels, placing objects, drawing rooms, showing objects and choosing
/// their signs.
/// </summary>
public interface IPlanCommands
{
	/// <summary>
	/// Binds the active sheet to a level chosen among those defined, or to a new one, the base point picked on
	/// the sheet.
	/// </summary>
	/// <returns><c>false</c> when the active sheet is no project sheet, no level is chosen, or she cancelled.</returns>
	bool BindActiveSheet();

	/// <summary>
	/// Binds a sheet to a level of the project, showing the sheet first when another is up, the base point
	/// picked there.
	/// </summary>
	/// <param name="paperId">The sheet the drawing is bound to.</param>
	/// <param name="levelId">The level it shows, in the product.</param>
	bool BindSheet( int paperId, int levelId );

	/// <summary>
	/// Binds a sheet to one of the defined levels, the drawing origin at the project origin.
	/// </summary>
	/// <param name="paperId">A sheet of the drawing.</param>
	/// <param name="levelId">The level the drawing shows, in the product.</param>
	bool BindAtOrigin( int paperId, int levelId );

	/// <summary>
	/// Asks where each object is put, in the order given, and puts it on the active plan.
	/// </summary>
	/// <param name="keys">The objects, in the order their signs are picked.</param>
	/// <param name="paperId">The sheet the plan is bound to, ignored when it already shows.</param>
	/// <returns>How many were put; zero when the plan cannot be shown or is not of the active sheet.</returns>
	int Place( ImmutableArray<SpatialKey> keys, int paperId );

	/// <summary>
	/// Asks for a point and puts the objects in the room that holds it, asking again while the point is in no
	/// room.
	/// </summary>
	/// <param name="keys">The objects, in the order their signs are picked.</param>
	/// <param name="paperId">The sheet the plan is bound to, ignored when it already shows.</param>
	/// <returns>How many were put; zero when the plan cannot be shown or its level has no room to keep them in.</returns>
	int PlaceInRoom( ImmutableArray<SpatialKey> keys, int paperId );

	/// <summary>
	/// Picks the spaces of the level, each by a point inside its walls, and draws the rooms in the model.
	/// </summary>
	int AddRooms();

	/// <summary>
	/// Draws rooms of the level, each on a closed boundary traced on the plan.
	/// </summary>
	int CreateRooms();

	/// <summary>
	/// Selects the plan of an object's level, shows it when another sheet is up, and zooms to the object.
	/// </summary>
	/// <param name="key">The object.</param>
	/// <returns><c>false</c> when the object is not placed, its level has no plan, or it is not on the drawing.</returns>
	bool Show( SpatialKey key );

	/// <summary>
	/// Asks for a sign and sets it on every object, for objects of one sign type.
	/// </summary>
	/// <param name="keys">The objects, all of one sign type.</param>
	bool ChooseSign( ImmutableArray<SpatialKey> keys );

	/// <summary>
	/// Redraws the bound plans, first dropping the plans whose sheets are no longer in the document.
	/// </summary>
	void Refresh();
}
