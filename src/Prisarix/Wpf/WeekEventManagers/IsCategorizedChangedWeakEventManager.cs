using System;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Studio.Tree;

namespace Prisarix.Wpf.WeekEventManagers
{
	/// <summary>
	/// Weak subscription to the <see cref="IItemComposite.IsCategorizedChanged"/> event of a composite element. The listeners are held weakly, so a subscription does not keep them alive.
	/// </summary>
	public sealed class IsCategorizedChangedWeakEventManager : CwWeakEventManager<IItemComposite, EventArgs, ICwWeakEventListener>
	{
		public static void AddListener(IItemComposite source, ICwWeakEventListener listener)
		{
			Guard.ThrowIf.Argument.IsNull(source, nameof(source));
			Guard.ThrowIf.Argument.IsNull(listener, nameof(listener));

			GetEventManager<IsCategorizedChangedWeakEventManager>().ProtectedAddListener(source, listener);
		}

		public static void RemoveListener(IItemComposite source, ICwWeakEventListener listener)
		{
			if (source == null || listener == null)
			{
				return;
			}

			GetEventManager<IsCategorizedChangedWeakEventManager>().ProtectedRemoveListener(source, listener);
		}

		protected override void StartListening(IItemComposite source)
		{
			source.IsCategorizedChanged += Changed;
		}

		protected override void StopListening(IItemComposite source)
		{
			source.IsCategorizedChanged -= Changed;
		}

		private void Changed(object sender, EventArgs e)
		{
			DeliverEvent(sender, e ?? EventArgs.Empty);
		}
	}
}
