/*
 * Turns a room's contour segments into an ordered list of plan points. Each segment's start, end
 * and approximated points are scaled through the current paper with the scale service, and the
 * base creator's RemoveRedundantPoints thins the shape. The shape is then flattened into points,
 * dropping repeated neighbours and a closing copy of the first point.
 */
namespace Prisarix.ObjectLib.Spatial.Cad.Rooms;

using Prisarix.Acad;
using Prisarix.Acad.Interop.Dto;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.Contours;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

[Component]
public sealed class RoomBounds : BaseContourCreator, IRoomBounds
{
   private readonly ICadScaleService _scale;

   public RoomBounds( IAcadDBSetter database,
                      ICadScaleService scale,
                      IWoObjectFactory woObjectFactory,
                      IAcadNetFactory acadNetFactory ) : base( database,
                                                               scale,
                                                               woObjectFactory,
                                                               acadNetFactory )
   {
      Guard.ThrowIf.Argument.IsNull( database, nameof( database ) );
      Guard.ThrowIf.Argument.IsNull( scale, nameof( scale ) );
      Guard.ThrowIf.Argument.IsNull( woObjectFactory, nameof( woObjectFactory ) );
      Guard.ThrowIf.Argument.IsNull( acadNetFactory, nameof( acadNetFactory ) );

      _scale = scale;
   }

   /// <summary>
   /// Returns an empty array when no segments survive thinning. Point equality is exact, so points
   /// that differ only slightly are both kept. Example: flattened points A, B, B, C, A give A, B,
   /// C.
   /// </summary>
   public ImmutableArray<PlanPoint> Outline( ImmutableArray<ContourSegment> segments )
   {
      // The paper id is read once, so every segment is scaled with the same paper.
      int paper = DatabaseSetterService.GetCurrentPaperId();

      List<ContourSegmentElement> shape =
         RemoveRedundantPoints( segments.Select( segment => ToSheet( segment,
                                                                     paper ) ).ToList() );

      if( shape.Count == 0 )
         return [];

      ImmutableArray<PlanPoint>.Builder points = ImmutableArray.CreateBuilder<PlanPoint>();

      foreach( PlanPoint point in GetPoints( shape ).Select( point => new PlanPoint( point.X,
                                                                                     point.Y ) ) )
         if( points.Count == 0 || points[^1] != point )
            points.Add( point );

      // The count check keeps a lone point from being removed as its own closing copy.
      if( points.Count > 1 && points[0] == points[^1] )
         points.RemoveAt( points.Count - 1 );

      return points.ToImmutable();
   }

   /// <summary>
   /// Start and end vectors are passed through unscaled; only the points go through the scale
   /// service.
   /// </summary>
   private ContourSegmentElement ToSheet( ContourSegment segment, int paper )
      => new( _scale.GetPointScaledToModel( paper,
                                            segment.StartPoint ),
              _scale.GetPointScaledToModel( paper,
                                            segment.EndPoint ),
              segment.StartVector,
              segment.EndVector,
              segment.AproximatedPoints.Select( point => _scale.GetPointScaledToModel( paper,
                                                                                       point ) ) );
}
