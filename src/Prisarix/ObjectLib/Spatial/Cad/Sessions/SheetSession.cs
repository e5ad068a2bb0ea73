/*
 * Tracks one paper's plan objects as last shown, with each object's key, pose and sign stand. It
 * also collects edit events (moved, erased, copied, undone) between reconciliations. The Take
 * methods check the collected ids against the drawing's current poses to yield moves, erasures and
 * a copy flag, and clear their sets as they go. ReadShown, TakeRestyled and HasShifted compare a
 * reading of the drawing with the snapshot. Reconciled replaces the snapshot, records the version
 * and clears IsDirty.
 */
namespace Prisarix.ObjectLib.Spatial.Cad.Sessions;

using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.ObjectLib.Spatial.Capture;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.ObjectLib.Spatial.Model;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

internal sealed class SheetSession( int paperId )
{
   private readonly record struct Shown(
      SpatialKey Key,
      PlanPose Pose,
      SignStand? Stand );

   /// <summary>
   /// The baseline for every comparison, keyed by drawing id; only Reconciled and TakeRestyled
   /// change it.
   /// </summary>
   private readonly Dictionary<GlobalId, Shown> _shown = new( GlobalIdEqualityComparer.Default );

   private readonly HashSet<GlobalId> _moved = new( GlobalIdEqualityComparer.Default );

   private readonly HashSet<GlobalId> _erased = new( GlobalIdEqualityComparer.Default );

   private readonly HashSet<GlobalId> _copied = new( GlobalIdEqualityComparer.Default );

   private bool _undone;

   public PlanEditLog Log { get; } = new();

   public int PaperId { get; } = paperId;

   public int? Version { get; private set; }

   public bool IsDirty { get; set; }

   public bool? LayersFor3D { get; set; }

   /// <summary>
   /// True while any edit set holds ids or an undo is flagged, that is, before the matching Take
   /// calls clear them.
   /// </summary>
   public bool HasCaptured =>
      _moved.Count > 0 ||
      _erased.Count > 0 ||
      _copied.Count > 0 ||
      _undone;

   /// <summary>
   /// UnionWith collapses duplicate ids, so repeated events for one object count once.
   /// </summary>
   public void Moved( GlobalId[] ids )
   {
      Guard.ThrowIf.Argument.IsNull( ids, nameof( ids ) );

      _moved.UnionWith( ids );
   }

   public void Erased( GlobalId[] ids )
   {
      Guard.ThrowIf.Argument.IsNull( ids, nameof( ids ) );

      _erased.UnionWith( ids );
   }

   public void Copied( GlobalId[] ids )
   {
      Guard.ThrowIf.Argument.IsNull( ids, nameof( ids ) );

      _copied.UnionWith( ids );
   }

   public void Undone()
      => _undone = true;

   /// <summary>
   /// Ids not in the snapshot or no longer in the drawing are skipped, and poses within IsNear of
   /// the shown pose are not moves. The snapshot pose stays until Reconciled, so a later call
   /// compares against the same baseline.
   /// </summary>
   public ImmutableArray<SheetState> TakeMoved( IPlanDrawing drawing )
   {
      Guard.ThrowIf.Argument.IsNull( drawing, nameof( drawing ) );

      ImmutableArray<SheetState>.Builder moves = ImmutableArray.CreateBuilder<SheetState>();

      foreach( GlobalId id in _moved )
      {
         if( !_shown.TryGetValue( id, out Shown shown ) )
            continue;

         if( drawing.PoseOf( id ) is not { } pose )
            continue;

         if( !pose.IsNear( shown.Pose ) )
            moves.Add( new SheetState( shown.Key,
                                       pose ) );
      }

      _moved.Clear();

      return moves.ToImmutable();
   }

   public ImmutableArray<SpatialKey> TakeErased( IPlanDrawing drawing )
   {
      Guard.ThrowIf.Argument.IsNull( drawing, nameof( drawing ) );

      ImmutableArray<SpatialKey>.Builder erases = ImmutableArray.CreateBuilder<SpatialKey>();

      // Without an erase event nothing is scanned, even if shown objects are missing.
      if( _erased.Count > 0 )
         foreach( (GlobalId id, Shown shown) in _shown )
         {
            // After an undo, only objects named in erase events count. Otherwise any shown object
            // missing from the drawing is reported, including ones never named in an erase event.
            if( _undone && !_erased.Contains( id ) )
               continue;

            if( drawing.PoseOf( id ) is null )
               erases.Add( shown.Key );
         }

      _erased.Clear();

      return erases.ToImmutable();
   }

   public bool TakeCopied( IPlanDrawing drawing )
   {
      Guard.ThrowIf.Argument.IsNull( drawing, nameof( drawing ) );

      // True only if some copied id still has a pose in the drawing; the set is cleared either
      // way.
      bool copied = _copied.Any( id => drawing.PoseOf( id ) is not null );
      _copied.Clear();

      return copied;
   }

   /// <summary>
   /// Reads and clears the undo flag. TakeErased reads the same flag, so calling TakeErased after
   /// this loses the undo filter.
   /// </summary>
   public bool TakeUndone()
   {
      bool undone = _undone;
      _undone = false;

      return undone;
   }

   public ImmutableArray<Standing> ReadShown( IPlanDrawing drawing )
   {
      Guard.ThrowIf.Argument.IsNull( drawing, nameof( drawing ) );

      return drawing.StandingOf( [ .. _shown.Keys ] );
   }

   /// <summary>
   /// Entries without an expected stand or without a read stand are skipped. A changed stand is
   /// written back into the snapshot, so each restyle is reported once.
   /// </summary>
   public ImmutableArray<(SpatialKey Key, SignStand Stand, SignStand Read)> TakeRestyled(
      ImmutableArray<Standing> standing )
   {
      ImmutableArray<(SpatialKey, SignStand, SignStand)>.Builder restyles = ImmutableArray.CreateBuilder<(SpatialKey,
         SignStand, SignStand)>();

      foreach( (GlobalId id, _, SignStand? stand) in standing )
      {
         if( !_shown.TryGetValue( id, out Shown shown ) )
            continue;

         if( shown.Stand is not { } expect )
            continue;

         if( stand is not { } read )
            continue;

         if( read.IsLike( expect ) )
            continue;

         restyles.Add( (shown.Key, expect, read) );
         _shown[id] = shown with { Stand = read };
      }

      return restyles.ToImmutable();
   }

   /// <summary>
   /// True as soon as a shown object reads with no pose or a pose that is not near its shown one.
   /// Ids outside the snapshot are ignored, and shown objects absent from the reading are not
   /// checked.
   /// </summary>
   public bool HasShifted( ImmutableArray<Standing> standing )
   {
      foreach( (GlobalId id, PlanPose? pose, _) in standing )
      {
         if( !_shown.TryGetValue( id, out Shown shown ) )
            continue;

         if( pose is not null &&
             pose.Value.IsNear( shown.Pose ) )
            continue;

         return true;
      }

      return false;
   }

   public void Reconciled( int version,
                           IEnumerable<(GlobalId Part, SpatialKey Key, PlanPose Pose, SignStand? Stand)> objects )
   {
      Guard.ThrowIf.Argument.IsNull( objects, nameof( objects ) );

      // Clearing first drops objects missing from the new list. If a part appears twice, the later
      // entry wins.
      _shown.Clear();

      foreach( (GlobalId part, SpatialKey key, PlanPose pose, SignStand? stand) in objects )
         _shown[part] = new Shown( key, pose, stand );

      Version = version;
      IsDirty = false;
   }
}
