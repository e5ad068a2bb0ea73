/*
 * Routes CollectionChanged events from INotifyCollectionChanged sources to weakly held listeners
 * through the CwWeakEventManager base. The static AddListener and RemoveListener fetch the manager
 * with GetEventManager and register with the base. The StartListening and StopListening overrides
 * attach or detach the Changed handler, which passes each raised event to DeliverEvent.
 */
using System;
using System.Collections.Specialized;

namespace Prisarix.Platform.WeakEventManager
{
	public sealed class CwCollectionChangedEventManager : CwWeakEventManager<INotifyCollectionChanged, NotifyCollectionChangedEventArgs, ICwWeakEventListener>
	{
		public static void AddListener(INotifyCollectionChanged source, ICwWeakEventListener listener)
		{
			Guard.ThrowIf.Argument.IsNull(listener, nameof( listener ));
			Guard.ThrowIf.Argument.IsNull(source, nameof( source ));

			GetEventManager<CwCollectionChangedEventManager>( ).ProtectedAddListener(source, listener);
		}

		public static void RemoveListener(INotifyCollectionChanged source, ICwWeakEventListener listener)
		{
			// Unlike AddListener, no null checks are made here, so null arguments go straight to
			// ProtectedRemoveListener.
			GetEventManager<CwCollectionChangedEventManager>( ).ProtectedRemoveListener(source, listener);
		}

		protected override void StartListening(INotifyCollectionChanged source)
		{
			Guard.ThrowIf.Argument.IsNull(source, nameof( source ));

			source.CollectionChanged += Changed;
		}

		protected override void StopListening(INotifyCollectionChanged source)
		{
			Guard.ThrowIf.Argument.IsNull(source, nameof( source ));

			source.CollectionChanged -= Changed;
		}

		private void Changed(Object sender, NotifyCollectionChangedEventArgs e)
		{
			Guard.ThrowIf.Argument.IsNull(sender, nameof( sender ));

			DeliverEvent(sender, e);
		}
	}
}
