using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Utils;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Product;
using Prisarix.ObjectLib.Spatial.Capture;
using Prisarix.ObjectLib.Spatial.Cad.Sessions;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.Spatial.Cad.Rooms;

namespace Prisarix.ObjectLib.Spatial.Cad.Commands;

/// <summary>
/// The plan commands, over the seams of a document session: it reads and edits the project model through its
/// product, asks the user through prompts, picks signs, follows a sheet, and draws the rooms it finds on it.
/// </summary>
[Component]
public sealed class PlanCommands : IPlanCommands
{
	/// <summary>
	/// Where a shown object shows, and whether it is placed at all.
	/// </summary>
	private readonly record struct ShowTarget(bool IsPlaced, int? PaperId)
	{
		/// <summary>
		/// What is not placed on the model, so shows nowhere.
		/// </summary>
		public static ShowTarget Unplaced => new(false, null);

		/// <summary>
		/// Where a placed object shows: on its level's plan bound to the active sheet when there is one, on the
		/// first plan of its level otherwise.
		/// </summary>
		/// <param name="model">The model read from.</param>
		/// <param name="key">The object.</param>
		/// <param name="active">The active sheet, when the document has one.</param>
		/// <param name="papers">The sheets of the document, in order.</param>
		public static ShowTarget Of( SpatialModel model, SpatialKey key, int? active, ImmutableArray<int> papers )
		{
			Guard.ThrowIf.Argument.IsNull( model, nameof( model ) );

			// An object is looked up as a placement first, then as a room; being in neither means
			// it is not placed.
			var level = model.Places.Of( key )?.Level ?? model.Rooms.Of( key )?.Level;
			if( level is null )
				return Unplaced;

			if( active is int shown && model.Plans.Of( level ).Any( plan => plan.PaperId == shown ) )
				return new ShowTarget( true, shown );

			// With no active plan of the level, the first plan in the document's sheet order is
			// taken; a null paper here still counts as placed, which Show reports as a level with
			// no plan.
			return new ShowTarget( true, model.Plans.FirstOf( level, papers )?.PaperId );
		}
	}

	private readonly IPlanSessions _sessions;
	private readonly IPlanDrawing _drawing;
	private readonly ISpatialProduct _product;
	private readonly IPlanPrompts _prompts;
	private readonly IRoomOutlinePicker _outlines;
	private readonly IPlanSigns _signs;

	/// <summary>
	/// Creates the commands over their seams, none of which may be <c>null</c>.
	/// </summary>
	/// <param name="sessions">The per-document sessions, told to redraw what is bound.</param>
	/// <param name="drawing">The drawing, consulted for the active sheet.</param>
	/// <param name="product">The spatial product the model is read and edited through.</param>
	/// <param name="prompts">The prompts the user is asked through.</param>
	/// <param name="outlines">The room outlines on the drawing.</param>
	/// <param name="signs">The choice of signs.</param>
	public PlanCommands( IPlanSessions sessions, IPlanDrawing drawing, ISpatialProduct product,
		IPlanPrompts prompts, IRoomOutlinePicker outlines, IPlanSigns signs )
	{
		Guard.ThrowIf.Argument.IsNull( sessions, nameof( sessions ) );
		Guard.ThrowIf.Argument.IsNull( drawing, nameof( drawing ) );
		Guard.ThrowIf.Argument.IsNull( product, nameof( product ) );
		Guard.ThrowIf.Argument.IsNull( prompts, nameof( prompts ) );
		Guard.ThrowIf.Argument.IsNull( outlines, nameof( outlines ) );
		Guard.ThrowIf.Argument.IsNull( signs, nameof( signs ) );

		_sessions = sessions;
		_drawing = drawing;
		_product = product;
		_prompts = prompts;
		// Signed is checked before any point is asked, so a cancelled sign choice puts nothing;
		// Signed returns null when any choice is cancelled.
		_outlines = outlines;
		_signs = signs;
	}

	/// <summary>
	/// Binds the active sheet to a level chosen among those defined, or to a new one, the base point picked on
	/// the sheet.
	/// </summary>
	public bool BindActiveSheet()
	{
		if( _drawing.ActivePaperId is not int paperId )
		{
			_prompts.Tell( _prompts.Text( PlanText.NotProjectSheet ) );
			return false;
		}

		// A read that yields no array ends the command with no message, unlike the missing-sheet
		// case above.
		if( _product.Read<ImmutableArray<DbSpatialLevel>?>( model => model.Levels.InOrder ) is not ImmutableArray<DbSpatialLevel> levels )
			return false;

		var nextElevation = _product.Read( model => model.Levels.NextElevation, 0.0 );
		var choice = _prompts.ChooseLevel( levels, nextElevation );

		// The level is resolved, and created for a new choice, inside the write, so a cancelled
		// pose adds no level.
		return choice is not null && BindAtPickedBase( paperId, model => LevelOf( model, choice ) );
	}

	/// <summary>
	/// Binds a sheet to a level of the project, showing the sheet first when another is up, the base point
	/// picked there.
	/// </summary>
	/// <param name="paperId">The sheet the drawing is bound to.</param>
	/// <param name="levelId">The level it shows, in the product.</param>
	public bool BindSheet( int paperId, int levelId )
	{
		// The level is checked before the sheet is switched, so an unknown level leaves the view
		// as it was.
		if( _product.Read( model => model.Levels.Find( levelId ) is not null, false ) == false )
			return false;

		var active = _drawing.ActivePaperId;
		if( active != paperId && !_drawing.ShowPaper( paperId ) )
			return false;

		return BindAtPickedBase( paperId, model => model.Levels.Find( levelId ) );
	}

	/// <summary>
	/// Binds a sheet to one of the defined levels, the drawing origin at the project origin.
	/// </summary>
	/// <param name="paperId">A sheet of the drawing.</param>
	/// <param name="levelId">The level the drawing shows, in the product.</param>
	public bool BindAtOrigin( int paperId, int levelId )
		=> Bind( paperId, model => model.Levels.Find( levelId ), PlanTransform.AtOrigin );

	/// <summary>
	/// Asks where each object is put, in the order given, and puts it on the active plan.
	/// </summary>
	/// <param name="keys">The objects, in the order their signs are picked.</param>
	/// <param name="paperId">The sheet the plan is bound to, ignored when it already shows.</param>
	/// <returns>How many were put; zero when the plan cannot be shown or is not of the active sheet.</returns>
	public int Place( ImmutableArray<SpatialKey> keys, int paperId )
	{
		if( !ShowPlan( paperId ) || Signed( keys ) is not ImmutableArray<Placing> signed )
			return 0;

		var placed = 0;
		for( var number = 0; number < signed.Length; number++ )
		{
			// The number passed on counts from one, so with three objects the prompts read 1 of 3,
			// 2 of 3 and 3 of 3, objects without a label included.
			var label = _product.Read( model => model.Placeables.Of( signed[number].Key )?.Label );
			if( label is null )
				continue;

			// A null point ends the whole run, so the objects after it are not put, while a
			// missing label only skips that one object and keeps its number in the count.
			var point = _prompts.AskPoint( _prompts.DevicePoint( label, number + 1, signed.Length ) );
			if( point is null )
				break;

			if( _sessions.PlaceOnActive( signed[number], point.Value ) )
				placed++;
		}

		return placed;
	}

	/// <summary>
	/// Asks for a point and puts the objects in the room that holds it, asking again while the point is in no
	/// room.
	/// </summary>
	/// <param name="keys">The objects, in the order their signs are picked.</param>
	/// <param name="paperId">The sheet the plan is bound to, ignored when it already shows.</param>
	/// <returns>How many were put; zero when the plan cannot be shown or its level has no room to keep them in.</returns>
	public int PlaceInRoom( ImmutableArray<SpatialKey> keys, int paperId )
	{
		if( !ShowPlan( paperId ) )
			return 0;

		var rooms = _product.Read(
			model =>
			{
				var level = model.Plans.OfPaper( paperId )?.Level;
				// The check reads the level of the plan bound to the given sheet, so an empty
				// level is reported before any sign or point is asked.
				return level is not null && !model.Rooms.On( level ).IsEmpty;
			},
			false );
		if( !rooms )
		{
			_prompts.Tell( _prompts.Text( PlanText.NoRoomsOnLevel ) );
			return 0;
		}

		// Objects with no placeable entry are dropped before signs are asked, so no sign is chosen
		// for an object that would never be put.
		var placeable = _product.Read( model => keys.Where( key => model.Placeables.Of( key ) is not null ).ToImmutableArray(),
			ImmutableArray<SpatialKey>.Empty );
		if( placeable.IsEmpty || Signed( placeable ) is not ImmutableArray<Placing> signed )
			return 0;

		var prompt = _prompts.RoomPoint( signed.Length );

		while( true )
		{
			var point = _prompts.AskPoint( prompt );
			if( point is null )
				break;

			// A null from the session means the point was in no room; the loop then asks again and
			// ends only on a placement or a cancel.
			if( _sessions.PlaceInRoomOnActive( signed, point.Value ) is int placed )
				return placed;

			_prompts.Tell( _prompts.Text( PlanText.PointNotInRoom ) );
		}

		return 0;
	}

	/// <summary>
	/// Picks the spaces of the level, each by a point inside its walls, and draws the rooms in the model.
	/// </summary>
	public int AddRooms() => AddRooms( PlanText.NoRoomContour, () => _outlines.PickInside( _prompts.Text( PlanText.RoomInside ) ) );

	/// <summary>
	/// Draws rooms of the level, each on a closed boundary traced on the plan.
	/// </summary>
	public int CreateRooms() => AddRooms( PlanText.NoRoomDrawn, _outlines.Draw );

	/// <summary>
	/// Selects the plan of an object's level, shows it when another sheet is up, and zooms to the object.
	/// </summary>
	/// <param name="key">The object.</param>
	public bool Show( SpatialKey key )
	{
		var active = _drawing.ActivePaperId;
		var papers = _drawing.Papers();
		var target = _product.Read( model => ShowTarget.Of( model, key, active, papers ), ShowTarget.Unplaced );

		if( !target.IsPlaced )
			return false;

		if( target.PaperId is not int paperId )
		{
			_prompts.Tell( _prompts.Text( PlanText.NoPlanOfLevel ) );
			return false;
		}

		if( active != paperId && !_drawing.ShowPaper( paperId ) )
			return false;

		// Reconcile runs after the sheet switch so the drawing holds the objects of the new plan
		// before it is searched for the key.
		_sessions.Reconcile();

		// Only the first drawing object with the key is zoomed to; none found gives false.
		foreach( var item in _drawing.Objects().Where( item => item.Key == key ) )
		{
			_drawing.Zoom( item.Id );
			return true;
		}

		return false;
	}

	/// <summary>
	/// Asks for a sign and sets it on every object, for objects of one sign type.
	/// </summary>
	/// <param name="keys">The objects, all of one sign type.</param>
	public bool ChooseSign( ImmutableArray<SpatialKey> keys )
	{
		// SignTypeOf is null both when the keys mix types and when they are empty, so an empty
		// group asks for no sign.
		if( _product.Read( model => SignTypeOf( model, keys ) ) is not int type
			|| _signs.Pick( type ) is not string sign )
			return false;

		// The single bar evaluates SetSign for every key instead of stopping at the first written
		// one, and the result is true when any object took the sign.
		return _product.Write( model => keys.Aggregate( false, ( written, key )
			=> model.Places.SetSign( key, sign ) | written ) );
	}

	/// <summary>
	/// Redraws the bound plans, first dropping the plans whose sheets are no longer in the document.
	/// </summary>
	public void Refresh()
	{
		var papers = _drawing.Papers();

		// An empty list of sheets is taken as no answer from the drawing, not as every sheet gone,
		// so no plan is dropped then; the write is skipped too when every plan still has its
		// sheet.
		if( !papers.IsEmpty && _product.Read( model => model.Plans.All.Any( plan => !papers.Contains( plan.PaperId ) ) ) )
			_product.Write( model => model.Plans.RemoveGone( papers.Contains ) );

		_sessions.Redraw();
	}

	/// <summary>
	/// Asks for outlines again and again, and adds each one as a room on the active plan, until one is
	/// declined.
	/// </summary>
	private int AddRooms( PlanText miss, Func<ImmutableArray<PlanPoint>?> outline )
	{
		if( _drawing.ActivePaperId is null )
		{
			_prompts.Tell( _prompts.Text( PlanText.NotProjectSheet ) );
			return 0;
		}

		// A project sheet is not enough: rooms are added only to a sheet that has a bound plan.
		if( _sessions.ActivePlanPaper is null )
		{
			_prompts.Tell( _prompts.Text( PlanText.NotPlan ) );
			return 0;
		}

		var rooms = 0;

		// Each outline is asked for again after a failure; the loop ends only when the picker
		// returns null.
		while( outline() is ImmutableArray<PlanPoint> points )
		{
			if( _sessions.AddRoomOnActive( points ) )
				rooms++;
			else
				_prompts.Tell( _prompts.Text( miss ) );
		}

		return rooms;
	}

	/// <summary>
	/// Whether the plan of a sheet is the one shown, switching to it when asked.
	/// </summary>
	private bool ShowPlan( int paperId )
	{
		var active = _drawing.ActivePaperId;
		if( active != paperId && !_drawing.ShowPaper( paperId ) )
			return false;

		// After a switch the sheet must also hold the bound plan the session sees as active, or
		// nothing is placed.
		if( _sessions.ActivePlanPaper == paperId )
			return true;

		_prompts.Tell( _prompts.Text( PlanText.NotPlan ) );
		return false;
	}

	/// <summary>
	/// Asks for a sign for each sign type among the objects, once per type, and pairs each object with the
	/// sign of its type, <c>null</c> for an object that has none to choose, or returns <c>null</c> when a
	/// choice is cancelled.
	/// </summary>
	private ImmutableArray<Placing>? Signed( ImmutableArray<SpatialKey> keys )
	{
		var signs = new Dictionary<int, string>();
		var placing = ImmutableArray.CreateBuilder<Placing>( keys.Length );

		foreach( var key in keys )
		{
			// An object with no sign type to choose is paired with a null sign and asks nothing.
			if( _product.Read( model => model.Places.SignTypeToChoose( key ) ) is not int type )
			{
				placing.Add( new Placing( key, null ) );
				continue;
			}

			// Each type is asked once, so later objects of a type reuse the sign picked for the
			// first.
			if( !signs.TryGetValue( type, out var sign ) )
			{
				if( _signs.Choose( type ) is not string picked )
					return null;

				sign = picked;
				signs.Add( type, sign );
			}

			placing.Add( new Placing( key, sign ) );
		}

		return placing.MoveToImmutable();
	}

	/// <summary>
	/// Binds the drawing on the active sheet at the point picked on it and along the axis clicked from it.
	/// </summary>
	private bool BindAtPickedBase( int paperId, Func<SpatialModel, DbSpatialLevel?> levelOf )
	{
		if( _prompts.AskPose( _prompts.Text( PlanText.BasePoint ), _prompts.Text( PlanText.AxisDirection ) ) is not PlanPose pose )
			return false;

		// The rotation is normalised before the check, and a pose that gives an invalid transform
		// binds nothing.
		var transform = PlanTransform.AtOrigin with
		{
			BaseX = pose.X,
			BaseY = pose.Y,
			Rotation = PlanPose.Normalize( pose.Rotation )
		};

		return transform.IsValid && Bind( paperId, levelOf, transform );
	}

	/// <summary>
	/// Binds the drawing to a level and reconciles the sessions.
	/// </summary>
	private bool Bind( int paperId, Func<SpatialModel, DbSpatialLevel?> levelOf, PlanTransform transform )
	{
		// Reconcile runs only after a write that bound a level, so a missing level leaves the
		// sessions untouched.
		if( !_product.Write( model => Bind( model, paperId, levelOf( model ), transform ) ) )
			return false;

		_sessions.Reconcile();
		return true;
	}

	/// <summary>
	/// Binds a level's plans to the drawing.
	/// </summary>
	/// <returns><c>false</c> when the level is not defined.</returns>
	private static bool Bind( SpatialModel model, int paperId, DbSpatialLevel? level, PlanTransform transform )
	{
		if( level is null )
			return false;

		model.Plans.Bind( paperId, level, transform );
		return true;
	}

	/// <summary>
	/// The sign type of a group of objects, when they all take the same one.
	/// </summary>
	private static int? SignTypeOf( SpatialModel model, ImmutableArray<SpatialKey> keys )
	{
		var types = keys.Select( key => model.Placeables.Of( key )?.SignType ).Distinct().ToList();

		return types.Count == 1 ? types[0] : null;
	}

	/// <summary>
	/// The level a choice stands for, creating a new one when the choice names no defined level.
	/// </summary>
	private static DbSpatialLevel LevelOf( SpatialModel model, LevelChoice choice )
		=> choice.LevelId is int levelId
			? model.Levels.Find( levelId )!
			: model.Levels.Add( choice.Name, choice.Elevation, choice.Height );
}
