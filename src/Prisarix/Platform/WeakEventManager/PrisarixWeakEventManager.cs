/*
 * A generic weak event manager for any sender, argument and listener types, whose event
 * subscription is supplied as add and remove delegates instead of overrides. GetMgr passes those
 * delegates to the base GetEventManager and returns the manager. The instance AddListener,
 * RemoveListener and ClearDictionary forward straight to the base's protected members.
 */
using System;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.Platform.WeakEventManager
{
#pragma warning disable CS0693
	public sealed class PrisarixWeakEventManager<TSender, TEventArgs, TListener> : CwWeakEventManager<TSender, TEventArgs, TListener>
		where TSender : class
		where TEventArgs : EventArgs
		where TListener : class, ICwWeakEventListener
#pragma warning restore CS0693
	{
		public void AddListener(TSender source, TListener listener)
		{
			Guard.ThrowIf.Argument.IsNull(listener, nameof( listener ));
			Guard.ThrowIf.Argument.IsNull(source, nameof( source ));

			ProtectedAddListener(source, listener);
		}

		public void RemoveListener(TSender source, TListener listener)
		{
			ProtectedRemoveListener(source, listener);
		}

		public static PrisarixWeakEventManager<TSender, TEventArgs, TListener> GetMgr(AddRemoveHandler add,
		                                                                              AddRemoveHandler remove)
		{
			// Both delegates must be non-null; remove is checked first, so when both are null the
			// error names remove.
			Guard.ThrowIf.Argument.IsNull(remove, nameof( remove ));
			Guard.ThrowIf.Argument.IsNull(add, nameof( add ));

			return GetEventManager<PrisarixWeakEventManager<TSender, TEventArgs, TListener>>(add, remove);
		}

		public void ClearDictionary()
		{
			ProtectedClearDictionary( );
		}
	}
}
