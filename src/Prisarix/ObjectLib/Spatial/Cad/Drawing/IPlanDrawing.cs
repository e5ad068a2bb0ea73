using System;
using System.Collections.Immutable;
using Prisarix.Acad;
using Prisarix.ObjectLib.Spatial.Capture;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;
using Prisarix.ObjectLib.Spatial.Cad.Objects;

namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

/// <summary>
/// The plan of one document, read and edited as the objects it holds, knowing nothing of the product.
/// </summary>
public interface IPlanDrawing
{
	/// <summary>
	/// The sheet the document shows, <c>null</c> when it is none of the document's.
	/// </summary>
	int? ActivePaperId { get; }

	/// <summary>
	/// The database the document edits, zero when the document is gone.
	/// </summary>
	nint ActiveDatabase { get; }

	/// <summary>
	/// Raised just before one of the document's databases is closed.
	/// </summary>
	event Action<nint> DocumentClosing;

	/// <summary>
	/// Whether no command is running.
	/// </summary>
	bool IsQuiescent { get; }

	/// <summary>
	/// Whether the view of the document is a model view.
	/// </summary>
	bool IsIn3D { get; }

	/// <summary>
	/// Shows or hides the layers for a model view.
	/// </summary>
	/// <param name="in3D">Whether the document is in a model view.</param>
	void ShowLayersFor3D( bool in3D );

	/// <summary>
	/// Every object held in the drawing.
	/// </summary>
	ImmutableArray<PlanObject<GlobalId>> Objects();

	/// <summary>
	/// The pose of an object, <c>null</c> when it is gone.
	/// </summary>
	/// <param name="id">The object.</param>
	PlanPose? PoseOf( GlobalId id );

	/// <summary>
	/// The sign an object is drawn with, <c>null</c> when it is gone.
	/// </summary>
	/// <param name="id">The object.</param>
	SignStand? SignOf( GlobalId id );

	/// <summary>
	/// Where each of a group of objects stands.
	/// </summary>
	/// <param name="ids">The objects.</param>
	ImmutableArray<Standing> StandingOf( ImmutableArray<GlobalId> ids );

	/// <summary>
	/// Applies the removals and additions of objects to the drawing.
	/// </summary>
	/// <param name="actions">What to remove and add.</param>
	void Apply( PlanActions<GlobalId> actions );

	/// <summary>
	/// Removes the notes that no longer belong to any object.
	/// </summary>
	void SweepNotes();

	/// <summary>
	/// Reacts to changes noticed in the drawing.
	/// </summary>
	void CheckEvents();

	/// <summary>
	/// Draws the outline points as a floor area on the drawing.
	/// </summary>
	void ShowFloor( ImmutableArray<PlanPoint> outline );

	/// <summary>
	/// The sheets of the document that hold any area of floor.
	/// </summary>
	ImmutableArray<int> PapersWithFloor();

	/// <summary>
	/// The points of the traced paths on the drawing.
	/// </summary>
	ImmutableArray<PlanPoint> TracePoints();

	/// <summary>
	/// Zooms the drawing to an object.
	/// </summary>
	/// <param name="id">The object.</param>
	void Zoom( GlobalId id );

	/// <summary>
	/// The sheets of the document, in order.
	/// </summary>
	ImmutableArray<int> Papers();

	/// <summary>
	/// Makes a sheet of the document the active one.
	/// </summary>
	/// <returns><c>false</c> when the sheet cannot be shown.</returns>
	bool ShowPaper( int paperId );
}

/// <summary>
/// The layers a kind of object keeps its graphic parts on.
/// </summary>
public interface IPlanKindLayers
{
	/// <summary>
	/// The layer of the notes.
	/// </summary>
	AcadSystemLayer Notes { get; }

	/// <summary>
	/// The layer the objects of a kind are held on.
	/// </summary>
	/// <param name="kind">The kind of object.</param>
	AcadSystemLayer Of( Type kind );

	/// <summary>
	/// The layer the bodies of a kind of object are held on.
	/// </summary>
	/// <param name="kind">The kind of object.</param>
	AcadSystemLayer BodyOf( Type kind );

	/// <summary>
	/// The layer the body of a look is held on.
	/// </summary>
	/// <param name="look">The look of a placeable.</param>
	AcadSystemLayer BodyOf( PlaceLook look );
}

/// <summary>
/// The layers of the drawing, kept apart by kind, so one can be shown or hidden apart from another.
/// </summary>
public interface IPlanLayers
{
	/// <summary>
	/// Whether the document is in a model view.
	/// </summary>
	bool IsIn3D { get; }

	/// <summary>
	/// Shows or hides the layers of a sheet for a model view.
	/// </summary>
	/// <param name="paperId">The sheet.</param>
	/// <param name="in3D">Whether the document is in a model view.</param>
	void ShowFor3D( int paperId, bool in3D );

	/// <summary>
	/// Puts an object on the layers of its kind.
	/// </summary>
	/// <param name="node">The object.</param>
	void Put( IPlanNode node );

	/// <summary>
	/// Puts a body on the layers of its owner's kind.
	/// </summary>
	/// <param name="body">The body.</param>
	/// <param name="owner">The object the body belongs to.</param>
	void PutBody( PlanBodyNode body, PlanNode owner );

	/// <summary>
	/// Puts a note on the layer of notes.
	/// </summary>
	/// <param name="note">The note.</param>
	void PutNote( IAcadNode note );

	/// <summary>
	/// Puts a floor contour on the layer of floors.
	/// </summary>
	/// <param name="contour">The contour.</param>
	void PutFloor( PlanFloorContour contour );

	/// <summary>
	/// Whether a node is a sign.
	/// </summary>
	/// <param name="node">The node.</param>
	bool HoldsSign( IPlanNode node );
}

/// <summary>
/// The signs an object can be drawn with.
/// </summary>
public interface IPlanSignElements
{
	/// <summary>
	/// The sign types, in their order.
	/// </summary>
	ImmutableArray<int> Types { get; }

	/// <summary>
	/// Creates the node of a sign.
	/// </summary>
	/// <param name="net">The net the node is created in.</param>
	/// <param name="look">The look of the sign.</param>
	/// <param name="pose">Where the object is put.</param>
	PlanSignNode Create( IAcadNet net, MarkLook look, PlanPose pose );

	/// <summary>
	/// The kind of node the sign is drawn with.
	/// </summary>
	/// <param name="look">The look of the sign.</param>
	Type ClassOf( MarkLook look );

	/// <summary>
	/// Restyles a sign node already on the drawing with another look.
	/// </summary>
	/// <param name="sign">The node on the drawing.</param>
	/// <param name="look">The new look.</param>
	/// <returns>Whether the node was restyled.</returns>
	bool Restyle( PlanSignNode sign, MarkLook look );
}
