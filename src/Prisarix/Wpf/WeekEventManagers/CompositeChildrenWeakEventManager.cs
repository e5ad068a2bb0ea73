using System;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Studio.Tree;

namespace Prisarix.Wpf.WeekEventManagers
{
	/// <summary>
	/// Weak subscription to the changes of the children of a composite element. The listeners are held weakly, so a subscription does not keep them alive.
	/// </summary>
	public sealed class CompositeChildrenWeakEventManager : CwWeakEventManager<IItemCollection<IItem>, ItemCollectionChangeEventArgs, ICwWeakEventListener>
	{
		public static void AddListener(IItemCollection<IItem> source, ICwWeakEventListener listener)
		{
			Guard.ThrowIf.Argument.IsNull(source, nameof(source));
			Guard.ThrowIf.Argument.IsNull(listener, nameof(listener));

			GetEventManager<CompositeChildrenWeakEventManager>().ProtectedAddListener(source, listener);
		}

		public static void RemoveListener(IItemCollection<IItem> source, ICwWeakEventListener listener)
		{
			if (source == null || listener == null)
			{
				return;
			}

			GetEventManager<CompositeChildrenWeakEventManager>().ProtectedRemoveListener(source, listener);
		}

		protected override void StartListening(IItemCollection<IItem> source)
		{
			source.CollectionChanged += Changed;
		}

		protected override void StopListening(IItemCollection<IItem> source)
		{
			source.CollectionChanged -= Changed;
		}

		private void Changed(object sender, ItemCollectionChangeEventArgs e)
		{
			DeliverEvent(sender, e ?? new ItemCollectionChangeEventArgs(ItemCollectionChangeAction.Refresh));
		}
	}
}
