/*
 * Relays OptionsChanged from a RouteTraceOptions source to listeners registered through the
 * CwWeakEventManager base. AddListener and RemoveListener pass through to the single shared
 * manager of this type. The base calls StartListening and StopListening, which attach and detach
 * one handler on the source. That handler passes each raised event to DeliverEvent.
 */
using System;
using Prisarix.Platform.WeakEventManager;

namespace Prisarix.CAE.Module.TraceRouter
{
    public sealed class RouteTraceOptionsChangedWeakEventManager : CwWeakEventManager<RouteTraceOptions, EventArgs, ICwWeakEventListener>
    {
        /// <summary>
        /// The shared manager of this type is obtained from GetEventManager.
        /// </summary>
        private static RouteTraceOptionsChangedWeakEventManager CurrentManager =>
            GetEventManager<RouteTraceOptionsChangedWeakEventManager>();

        public static void AddListener(RouteTraceOptions source, ICwWeakEventListener listener)
        {
            Guard.ThrowIf.Argument.IsNull(listener, "listener");
            Guard.ThrowIf.Argument.IsNull(source, "source");
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(RouteTraceOptions source, ICwWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }

        protected override void StartListening(RouteTraceOptions source)
        {
            Guard.ThrowIf.Argument.IsNull(source, "source");
            source.OptionsChanged += OptionsChanged;
        }

        /// <summary>
        /// Sender and arguments are passed on unchanged.
        /// </summary>
        private void OptionsChanged(object sender, EventArgs e) => DeliverEvent(sender, e);

        protected override void StopListening(RouteTraceOptions source)
        {
            // Detaches the same handler method attached in StartListening.
            source.OptionsChanged -= OptionsChanged;
        }
    }
}
