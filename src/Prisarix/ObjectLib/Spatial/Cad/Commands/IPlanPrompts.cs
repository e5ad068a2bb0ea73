using System.Collections.Immutable;
using Prisarix.ObjectLib.Spatial.Capture;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Cad.Commands;

/// <summary>
/// The text a command says to the user, known by what it is rather than as a run of words.
/// </summary>
public enum PlanText
{
	/// <summary>
	/// The base point of the bound drawing, asked first.
	/// </summary>
	BasePoint,

	/// <summary>
	/// The direction the drawing is bound along, clicked from the base point.
	/// </summary>
	AxisDirection,

	/// <summary>
	/// The active sheet is no project sheet.
	/// </summary>
	NotProjectSheet,

	/// <summary>
	/// The active sheet holds no bound plan.
	/// </summary>
	NotPlan,

	/// <summary>
	/// The level of the object has no plan on any sheet.
	/// </summary>
	NoPlanOfLevel,

	/// <summary>
	/// A point inside a room, asked for.
	/// </summary>
	RoomInside,

	/// <summary>
	/// No room contour was found around the point.
	/// </summary>
	NoRoomContour,

	/// <summary>
	/// The traced outline gave no room.
	/// </summary>
	NoRoomDrawn,

	/// <summary>
	/// The point is in no room.
	/// </summary>
	PointNotInRoom,

	/// <summary>
	/// The level of the plan has no rooms.
	/// </summary>
	NoRoomsOnLevel,
}

/// <summary>
/// The prompts and the answers the plan commands ask for, known by what they ask rather than as words to print.
/// </summary>
public interface IPlanPrompts
{
	/// <summary>
	/// Asks for a point, then for the direction of the axis from there.
	/// </summary>
	/// <param name="pointPrompt">The word for what the first point is.</param>
	/// <param name="anglePrompt">The word for what the second point is.</param>
	/// <returns>The pose, or <c>null</c> when she cancelled.</returns>
	PlanPose? AskPose( string pointPrompt, string anglePrompt );

	/// <summary>
	/// Asks for a point of the plan.
	/// </summary>
	/// <param name="prompt">What she is asked for.</param>
	/// <returns>The point, or <c>null</c> when she cancelled.</returns>
	PlanPoint? AskPoint( string prompt );

	/// <summary>
	/// Chooses one of the defined levels, or chooses to define another.
	/// </summary>
	/// <param name="levels">The levels defined in the product.</param>
	/// <param name="nextElevation">The elevation another level takes by default.</param>
	/// <returns>The choice, or <c>null</c> when she cancelled.</returns>
	LevelChoice? ChooseLevel( ImmutableArray<DbSpatialLevel> levels, double nextElevation );

	/// <summary>
	/// Says something to the user.
	/// </summary>
	/// <param name="message">What is said.</param>
	void Tell( string message );

	/// <summary>
	/// The words of a prompt or a message.
	/// </summary>
	/// <param name="text">Which of them.</param>
	string Text( PlanText text );

	/// <summary>
	/// The prompt for the point of one of the objects being placed, with its label and its number among them.
	/// </summary>
	/// <param name="label">What the object is called.</param>
	/// <param name="number">Which of the objects is placed, from one.</param>
	/// <param name="count">How many objects are placed.</param>
	string DevicePoint( string? label, int number, int count );

	/// <summary>
	/// The prompt for the room the objects are put in.
	/// </summary>
	/// <param name="count">How many objects are put.</param>
	string RoomPoint( int count );
}
