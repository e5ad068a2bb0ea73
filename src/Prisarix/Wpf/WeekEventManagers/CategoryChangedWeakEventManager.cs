using System;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Studio.Tree;

namespace Prisarix.Wpf.WeekEventManagers
{
	/// <summary>
	/// Weak subscription to the <see cref="ICategoryProvider.CategoryChanged"/> event of an element. The listeners are held weakly, so a subscription does not keep them alive.
	/// </summary>
	public sealed class CategoryChangedWeakEventManager : CwWeakEventManager<ICategoryProvider, EventArgs, ICwWeakEventListener>
	{
		public static void AddListener(ICategoryProvider source, ICwWeakEventListener listener)
		{
			Guard.ThrowIf.Argument.IsNull(source, nameof(source));
			Guard.ThrowIf.Argument.IsNull(listener, nameof(listener));

			GetEventManager<CategoryChangedWeakEventManager>().ProtectedAddListener(source, listener);
		}

		public static void RemoveListener(ICategoryProvider source, ICwWeakEventListener listener)
		{
			if (source == null || listener == null)
			{
				return;
			}

			GetEventManager<CategoryChangedWeakEventManager>().ProtectedRemoveListener(source, listener);
		}

		protected override void StartListening(ICategoryProvider source)
		{
			source.CategoryChanged += Changed;
		}

		protected override void StopListening(ICategoryProvider source)
		{
			source.CategoryChanged -= Changed;
		}

		private void Changed(object sender, EventArgs e)
		{
			DeliverEvent(sender, e ?? EventArgs.Empty);
		}
	}
}
