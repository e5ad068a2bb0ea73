/*
 * Defers work until the plan drawing is quiescent. WhenQuiet queues an action, and the quiescence
 * source's Entered and ChangedAtPrompt events set flags. Each of these posts one application-idle
 * callback on the dispatcher captured at construction; while the drawing is busy, a 250 ms
 * background timer retries. A quiet pass runs change handlers first, then the pending action, then
 * Settled handlers. Each handler runs on its own, and its exceptions are reported once per
 * exception type and stack trace.
 */
namespace Prisarix.ObjectLib.Spatial.Cad.Sessions;

using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Windows.Threading;

[Component]
public sealed class QuietPlanScheduler : IPlanScheduler
{
   private readonly IPlanDrawing _drawing;

   private readonly IPlanFailureReport _report;
   private readonly ICadQuiescence _quiescence;
#pragma warning disable IS013
   private readonly Dispatcher _dispatcher;
#pragma warning restore IS013
   private DispatcherTimer _timer;

   /// <summary>
   /// Holds only the latest action; a second WhenQuiet call before a quiet pass replaces the first.
   /// </summary>
   private Action _pending;

   private Action _settled;

   private Action _changedAtPrompt;

   private bool _due;

   private bool _changed;

   /// <summary>
   /// Keeps at most one idle callback queued; OnDispatcherIdle resets it before running.
   /// </summary>
   private bool _posted;

   /// <summary>
   /// True while a handler runs, so prompt changes raised by the scheduler's own handlers are
   /// ignored and cannot re-trigger them.
   /// </summary>
   private bool _running;

   private static readonly TimeSpan Period = TimeSpan.FromMilliseconds( 250 );

   private readonly HashSet<string> _reported = [];

   public QuietPlanScheduler( IPlanDrawing drawing, IPlanFailureReport report, ICadQuiescence quiescence )
   {
      Guard.ThrowIf.Argument.IsNull( drawing, nameof( drawing ) );
      Guard.ThrowIf.Argument.IsNull( report, nameof( report ) );
      Guard.ThrowIf.Argument.IsNull( quiescence, nameof( quiescence ) );

      _drawing = drawing;
      _report = report;
      _quiescence = quiescence;

      _dispatcher = Dispatcher.CurrentDispatcher;
   }

   /// <summary>
   /// The scheduler subscribes to the quiescence source only while at least one Settled handler is
   /// attached.
   /// </summary>
   public event Action Settled
   {
      add
      {
         if( _settled is null )
            _quiescence.Entered += OnEntered;

         _settled += value;
      }
      remove
      {
         _settled -= value;

         if( _settled is null )
            _quiescence.Entered -= OnEntered;
      }
   }

   public event Action ChangedAtPrompt
   {
      add
      {
         if( _changedAtPrompt is null )
            _quiescence.ChangedAtPrompt += OnChangedAtPrompt;

         _changedAtPrompt += value;
      }
      remove
      {
         _changedAtPrompt -= value;

         if( _changedAtPrompt is null )
            _quiescence.ChangedAtPrompt -= OnChangedAtPrompt;
      }
   }

   public void WhenQuiet( Action action )
   {
      Guard.ThrowIf.Argument.IsNull( action, nameof( action ) );

      _pending = action;
      Post();
   }

   private void OnEntered()
   {
      _due = true;
      Post();
   }

   private void OnChangedAtPrompt()
   {
      if( _running )
         return;

      _changed = true;
      Post();
   }

   private void Post()
   {
      if( _posted )
         return;

      _posted = true;
      _ = _dispatcher.BeginInvoke( DispatcherPriority.ApplicationIdle,
                                   new Action( OnDispatcherIdle ) );
   }

   private void OnDispatcherIdle()
   {
      _posted = false;
      RunDue();
   }

   private void OnTick( object _, EventArgs __ ) => RunDue();

   /// <summary>
   /// With nothing pending the timer is stopped. While the drawing is busy the timer keeps polling,
   /// and flags stay set until a quiet tick clears them.
   /// </summary>
   private void RunDue()
   {
      if( _pending is null && !_due && !_changed )
      {
         _timer?.Stop();
         return;
      }

      if( !_drawing.IsQuiescent )
      {
         StartTimer();
         return;
      }

      _timer?.Stop();

      // Change handlers run before the pending action and Settled handlers, and each flag is
      // cleared before its handlers run.
      if( _changed )
      {
         _changed = false;

         Action change = _changedAtPrompt;

         if( change is not null )
            Run( change );
      }

      Action action = _pending;
      if( action is not null )
      {
         _pending = null;

         Run( action );
      }

      if( !_due )
         return;
      _due = false;

      Action settled = _settled;
      if( settled is not null )
         Run( settled );
   }

   private void Run( Action action )
   {
      // A multicast delegate is split so one throwing handler does not stop the rest.
      Delegate[] handlers = action.GetInvocationList();
      if( handlers.Length > 1 )
      {
         foreach( Action handler in handlers )
            Run( handler );
         return;
      }

      // The previous value is restored, so a nested Run does not clear _running for an outer
      // handler still in progress.
      bool nested = _running;
      _running = true;

      try
      {
         action();
      }
      catch( Exception e )
      {
         // Keying on type plus stack trace means an exception repeated from the same place is
         // reported only the first time for this instance.
         bool first = _reported.Add( e.GetType().FullName +
                                     e.StackTrace );

         if( first )
            _report.Report( e );
      }
      finally
      {
         _running = nested;
      }
   }

   private void StartTimer()
   {
      if( _timer is not null )
      {
         _timer.Start();
         return;
      }

      // This DispatcherTimer constructor starts the timer at once; later busy passes restart the
      // same timer.
      _timer = new DispatcherTimer( Period,
                                    DispatcherPriority.Background,
                                    OnTick,
                                    _dispatcher );
   }
}
