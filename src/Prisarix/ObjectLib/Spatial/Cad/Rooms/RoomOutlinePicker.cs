/*
 * Gets a room outline as plan points in one of two ways. PickInside asks the user for a point,
 * traces the contour around it with the draw manager and hands the segments to IRoomBounds. Draw
 * has the creator component build a temporary contour object, reads its vertices and then deletes
 * it. Both return null when the user cancels or the contour cannot be created or opened.
 * PickInside returns an empty array when a point was picked but no bounds were found.
 */
namespace Prisarix.ObjectLib.Spatial.Cad.Rooms;

using Prisarix.Acad;
using Prisarix.Acad.Interop.Dto;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System.Collections.Immutable;
using System.Linq;

[Component]
public sealed class RoomOutlinePicker : IRoomOutlinePicker
{
   private readonly ICwCadSelectionManager _selection;
   private readonly ICwCadDrawManager _draw;
   private readonly IRoomBounds _bounds;
   private readonly IWoCreatorComponent _creator;

   public RoomOutlinePicker( ICwCadSelectionManager selection,
                             ICwCadDrawManager draw,
                             IRoomBounds bounds,
                             IWoCreatorComponent creator )
   {
      Guard.ThrowIf.Argument.IsNull( selection, nameof( selection ) );
      Guard.ThrowIf.Argument.IsNull( draw, nameof( draw ) );
      Guard.ThrowIf.Argument.IsNull( bounds, nameof( bounds ) );
      Guard.ThrowIf.Argument.IsNull( creator, nameof( creator ) );

      _selection = selection;
      _draw = draw;
      _bounds = bounds;
      _creator = creator;
   }

   public ImmutableArray<PlanPoint>? PickInside( string prompt )
   {
      Guard.ThrowIf.Argument.IsNull( prompt, nameof( prompt ) );

      // The selection manager answers a cancelled pick with an error code; it does not throw.
      if( _selection.SelectUserPoint( out Point3d point,
                                      prompt ) != ErrCode.Ok )
         return null;

      // The error code is not checked here; Outline turns a failed or empty search into an empty
      // array.
      ErrCode found = _draw.GetBounds( out ContourSegment[] segments,
                                       point );

      return Outline( found, segments );
   }

   public ImmutableArray<PlanPoint>? Draw()
   {
      IWsWoWrapper contour = _creator.CreateContour( "PlanFloorContour", 7006, true );

      if( contour is null )
         return null;

      // The finally deletes the contour whether Open fails or reading throws. Disposal by the
      // using block then follows the delete.
      using( contour )
      {
         try
         {
            return contour.Open() == ErrCode.Ok
                      ? VerticesOfOpen( contour )
                      : null;
         }
         finally
         {
            contour.Delete();
         }
      }
   }

   /// <summary>
   /// The caller must have opened the contour already. Close sits in a finally so the contour is
   /// closed even if reading the vertex array throws. Only X and Y of each vertex are kept.
   /// </summary>
   private static ImmutableArray<PlanPoint> VerticesOfOpen( IWsWoWrapper contour )
   {
      try
      {
         return contour.WoContour.ContourVertexArray.Select( vertex => new PlanPoint( vertex.X,
                                                                                      vertex.Y ) )
                       .ToImmutableArray();
      }
      finally
      {
         contour.Close();
      }
   }

   private ImmutableArray<PlanPoint> Outline( ErrCode found, ContourSegment[] segments )
   {
      if( found != ErrCode.Ok || segments is null )
         return [];

      return _bounds.Outline( segments.ToImmutableArray() );
   }
}
